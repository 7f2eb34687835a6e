/*
 * Launches a car from a hinged barrier and then resets the barrier. When a car-tagged collider
 * with a CardFigerMove hits this object, the car's control script is turned off and its bodies are
 * held with high drag. WaitAddCardForceTime then drives the joint motor forward until the joint
 * angle reaches FireAngel, and fires an impulse to the right. OnTriggerExit2D counts CarBody
 * exits. The second exit starts WaitDragBeZero and BeoutController, which pause the car and run
 * the motor in reverse. CardMoveControl and CarRigiBody are captured on collision and reused by
 * every later coroutine.
 */
using UnityEngine;
using System.Collections;


public class AddCarForce : MonoBehaviour {
    public float UpperAngle;
    public float ForceNUmber;
    public float ForceAngle;
    public HingeJoint2D LeftJoint;
    public Rigidbody2D LeftBarrerRigibody;
    public Rigidbody2D[] CarRigiBody;
    JointAngleLimits2D Limits;
    /// <summary>
    /// JointMotor2D is a struct, so changes to this copy only take effect when it is assigned back
    /// to LeftJoint.motor.
    /// </summary>
    JointMotor2D MoTorControl;
    public float FireAngel=12;
    public bool IsOut=false;
    CardFigerMove CardMoveControl;
    /// <summary>
    /// Latch that is true while the launcher can accept a car. It is cleared on capture and set
    /// again only after the impulse is applied, so repeated collisions during the wind-up are
    /// ignored.
    /// </summary>
    bool DigCarOut=true;
    void Start()
    {
        // This changes the global Physics2D layer matrix, so layers 19 and 20 stop colliding
        // scene-wide, not just for this object.
        Physics2D.IgnoreLayerCollision(19, 20);
    }
    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.collider.tag =="Car"&&DigCarOut&&other.collider.GetComponent<CardFigerMove>() != null)
        {
            DigCarOut = false;
            if (other.collider.GetComponent<CardFigerMove>() != null)
            {
                CardMoveControl = other.collider.GetComponent<CardFigerMove>();
                CardMoveControl.enabled = false;
            }
            // A multi-body car takes over its own rigidbody array. A single-body car writes into
            // slot 0 of the existing CarRigiBody array, which therefore needs at least one element
            // beforehand.
            if (CardMoveControl.CarBodyRigibody.Length>1)
            {
                CarRigiBody = other.collider.GetComponent<CardFigerMove>().CarBodyRigibody;
                for (int i = 0; i < CarRigiBody.Length; i++)
                {
                    // A drag of 100 plus zero velocity pins the car in place on the launcher until
                    // the impulse clears the drag.
                    CarRigiBody[i].drag = 100;
                    CarRigiBody[i].velocity = new Vector2(0, 0);
                }
            }
            else
            {
                CarRigiBody[0] = other.collider.GetComponent<Rigidbody2D>();
                CarRigiBody[0].drag = 100;
                CarRigiBody[0].velocity = new Vector2(0, 0);
            }
            StartCoroutine(WaitAddCardForceTime());
        }
        if (other.collider.tag=="Saw")
        {
            // A saw that hits the launcher becomes a trigger so it can pass through;
            // OnTriggerExit2D makes it solid again once it leaves.
            other.collider.GetComponent<Collider2D>().isTrigger = true;
        }
    }
    IEnumerator WaitAddCardForceTime()
    {
        CardMoveControl.enabled = false;
        // This unlocks the barrier's rotation so the motor can swing it; it is locked again the
        // moment the firing angle is reached.
        LeftBarrerRigibody.fixedAngle = false;
        MoTorControl.motorSpeed = 20f;
        MoTorControl.maxMotorTorque = 100000;
        LeftJoint.motor = MoTorControl;
        LeftJoint.useMotor = true;
        bool UseFore = true;  
        StartCoroutine(WhileBarrerRotate());
        // The loop polls once per physics step and only yields in the waiting branch, so the
        // firing branch ends the coroutine in the same step.
        while (UseFore)
        {
            if (LeftJoint.jointAngle >= FireAngel)
            {
                LeftBarrerRigibody.fixedAngle=true;
                // This turns the launcher's own collider into a trigger so the fired car can pass
                // through it; BeoutController makes it solid again.
                gameObject.GetComponent<Collider2D>().isTrigger = true;
                App.MgrAudio.MultPlay("bow_fire");
                if (CardMoveControl.CarBodyRigibody.Length > 1)
                {
                    ForceAngle = 25f;
                    ForceNUmber = 55;
                    for (int i = 0; i < CarRigiBody.Length; i++)
                    {
                        CarRigiBody[i].drag = 0;
                        // ForceAngle is used only as a multiplier; the direction is always +x. For
                        // example, 25 * 55 gives an impulse of 1375 per body, so the total impulse
                        // grows with the body count.
                        CarRigiBody[i].AddForce((Vector2.right * ForceAngle )* ForceNUmber, ForceMode2D.Impulse);
                    }
                }
                else
                {
                    // This checks the singleton car's parent name, not the collided car. For
                    // example, GolfCar gets 55 * 45 = 2475 and any other single-body car gets 55 *
                    // 40 = 2200.
                    if (CardFigerMove._instance.gameObject.transform.parent.name=="GolfCar")
                    {
                        ForceAngle = 55f;
                        ForceNUmber = 45;
                    }
                    else
                    {
                        ForceAngle = 55f;
                        ForceNUmber = 40;
                    }
                    // Locking the body's rotation keeps a single-body car level while the impulse
                    // throws it.
                    CarRigiBody[0].fixedAngle = true;
                    CarRigiBody[0].drag = 0;
                    CarRigiBody[0].AddForce((Vector2.right * ForceAngle) * ForceNUmber, ForceMode2D.Impulse);
                }
                DigCarOut = true;
                UseFore = false;
            }
            else
            {
                yield return new WaitForFixedUpdate();
            }
        }

    }
    /// <summary>
    /// The coroutine records the starting joint angle and plays the rotation sound once, when the
    /// absolute angle has moved by 1 or more. For example, a move from 0 to 1.2 triggers it.
    /// Because absolute values are compared, a swing from +0.5 to -0.5 counts as no change.
    /// </summary>
    private IEnumerator WhileBarrerRotate()
    {
        float angle = LeftJoint.jointAngle;
        while (true)
        {
            if (Mathf.Abs(Mathf.Abs(angle) - Mathf.Abs(LeftJoint.jointAngle)) >= 1)
            {
                App.MgrAudio.MultPlay("cannon_rotate");
                break;
            }
            yield return new WaitForFixedUpdate();
        }
    }
    void OnTriggerExit2D(Collider2D other)
    {
        if (other.name == "CarBody")
        {
            CardMoveControl = other.GetComponent<CardFigerMove>();
            CardMoveControl.enabled = false;
            // The first CarBody exit only arms IsOut. The second one starts the reset, and
            // BeoutController clears IsOut again so each cycle needs two exits.
            if (IsOut)
            {
                StartCoroutine(WaitDragBeZero());
            }
            else
            {
                IsOut = true;
            }
        }
        if (other.tag == "Saw")
        {
            other.GetComponent<Collider2D>().isTrigger = false;
        }
    }
    /// <summary>
    /// This works on the CarRigiBody captured in OnCollisionEnter2D. It holds the car for 0.3 s
    /// while BeoutController, started 0.1 s into that hold, swings the barrier back, then gives
    /// control back.
    /// </summary>
    IEnumerator WaitDragBeZero()
    {
        if (CardMoveControl.CarBodyRigibody.Length >1)
        {
            CardMoveControl.enabled = false;
            for (int i = 0; i < CarRigiBody.Length; i++)
            {
                CarRigiBody[i].drag = 100;
                CarRigiBody[i].velocity = new Vector2(0, 0);
            }
            StartCoroutine(BeoutController());
            yield return new WaitForSeconds(0.3f);
            for (int i = 0; i < CarRigiBody.Length; i++)
            {
                
                // Velocity is zeroed again after the wait because the barrier may have pushed the
                // car during the hold. Drag stays at 100 here.
                CarRigiBody[i].velocity = Vector2.zero;
            }
            CardMoveControl.enabled = true;
        }
        else
        {
            CardMoveControl.enabled = false;
            CarRigiBody[0].drag = 100;
            CarRigiBody[0].velocity = new Vector2(0, 0);
            StartCoroutine(BeoutController());
            yield return new WaitForSeconds(0.3f);
            CarRigiBody[0].velocity = Vector2.zero;
            CardMoveControl.enabled = true;
        }
    }
    /// <summary>
    /// After 0.1 s the box collider is made solid again and the motor runs at -20, so the barrier
    /// turns the opposite way from the firing swing.
    /// </summary>
    IEnumerator BeoutController()
    {
        yield return new WaitForSeconds(0.1f);
        GetComponent<BoxCollider2D>().isTrigger = false;
        MoTorControl.motorSpeed = -20f;
        MoTorControl.maxMotorTorque = 100000;
        LeftJoint.motor = MoTorControl;
        LeftJoint.useMotor = true;
        LeftBarrerRigibody.fixedAngle = false;
        StartCoroutine(WhileBarrerRotate());
        IsOut = false;
        CardMoveControl.enabled = true;
    }
}
