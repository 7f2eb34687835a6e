/*
 * Boost pickup that fires when a Car or Wheel collider with a Rigidbody2D enters. It sets the
 * car's Rocking state, plays a gas sound and pushes each car body along its own x axis in the
 * toucher's direction of travel. For ground rockets each wheel also gets 40% of that push along
 * world x, and then the rocket destroys itself.
 */
using UnityEngine;
public class Rocket : MonoBehaviour
{
    public float ForceNumber;
    public bool IsGroundRocket = true;
    private void Start()
    {
        // Halved when the car has more than one body rigidbody; for example, ForceNumber 10 gives
        // 5 per body, so two bodies still receive 10 in total.
        if (CardFigerMove._instance.CarBodyRigibody.Length>1)
        {
            ForceNumber =ForceNumber/2;
        }
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag=="Car"|| other.tag == "Wheel")
        {
            if (other.GetComponent<Rigidbody2D>() != null)
            {
                CardFigerMove._instance.NowCardSate = CarState.Rocking;
                App.MgrAudio.MultPlay("gas_release");
                // Zero x velocity counts as forward.
                if (other.GetComponent<Rigidbody2D>().velocity.x >= 0)
                {
                    for (int i = 0; i < CardFigerMove._instance.CarBodyRigibody.Length; i++)
                    {
                        // AddRelativeForce follows each body's rotation, so on a slope the push
                        // follows the car's tilt.
                        CardFigerMove._instance.CarBodyRigibody[i].AddRelativeForce(Vector3.right * ForceNumber, ForceMode2D.Impulse);
                    }
                    if (IsGroundRocket)
                    {
                        for (int i = 0; i < CardFigerMove._instance.wheels.Length; i++)
                        {
                            // Wheels are pushed in world space; for example, ForceNumber 5 gives
                            // each wheel an impulse of 2.
                            CardFigerMove._instance.wheels[i].GetComponent<Rigidbody2D>().AddForce(Vector3.right * ForceNumber*0.4f, ForceMode2D.Impulse);
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < CardFigerMove._instance.CarBodyRigibody.Length; i++)
                    {
                        CardFigerMove._instance.CarBodyRigibody[i].AddRelativeForce(Vector3.left * ForceNumber, ForceMode2D.Impulse);
                    }
                    if (IsGroundRocket)
                    {
                        for (int i = 0; i < CardFigerMove._instance.wheels.Length; i++)
                        {
                            CardFigerMove._instance.wheels[i].GetComponent<Rigidbody2D>().AddForce(Vector3.left*ForceNumber * 0.4f, ForceMode2D.Impulse);
                        }
                    }
                }
                // Destroyed only inside the rigidbody check, so a collider without a Rigidbody2D
                // leaves the rocket for a later hit.
                Destroy(this.gameObject);
            }

        }

    }
}
