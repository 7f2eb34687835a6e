/*
 * Runs a two-gate launcher that fires the car across the gap between the gates in either
 * direction. Hitting the solid inner side of one gate latches it, stops the car's horizontal
 * motion and takes control away. A coroutine then swings both gates, opens that side as a trigger
 * and sets the car's x velocity to ±Speed. Leaving the opposite gate's trigger closes the gates,
 * restores normal state and frees the first gate's latch. FingerToughPosition then hands control
 * back according to the current touch. barrerstate makes sure only the gate the car is heading
 * toward can run the closing step.
 */
using UnityEngine;
using System.Collections;

/// <summary>Which way the car is being fired through the gates; inBarrer when none.</summary>
public enum BarrerState
{
    inBarrer,
    LeftToRight,
    RightToLeft,
}

public class Barrer : MonoBehaviour
{
    public BarrerState barrerstate;
    public Rigidbody2D[] CarRigiBodys;
    public TweenRotation LeftBarrerTr;
    public TweenRotation RightBarrerTr;
    public GameObject LeftBarrerRightCollider;
    public GameObject RightBarrerLeftCollider;
    private string ColliderName;
    private Collider2D CLLeftBarrerRight;
    private Collider2D ClRightBarretLeft;
    private bool LeftFire;
    private bool RightFire;
    public float Speed = 60;
    void Start()
    {
        // The array comes from CardFigerMove in Start, so the velocity loops below change the same
        // bodies whose y velocity they read back.
        CarRigiBodys = CardFigerMove._instance.CarBodyRigibody;
        CLLeftBarrerRight = LeftBarrerRightCollider.GetComponent<Collider2D>();
        ClRightBarretLeft = RightBarrerLeftCollider.GetComponent<Collider2D>();
        // This switches off collisions between layers 19 and 20 for the whole 2D physics scene,
        // not just for this launcher.
        Physics2D.IgnoreLayerCollision(19, 20);
        // With more than one car body entry, the rear body's name is the one matched at the gates.
        if (CardFigerMove._instance.Carboody.Length > 1)
        {
            ColliderName = "CarBodyBehing";
        }
        else
        {
            ColliderName = "CarBody";
        }
        #region 左侧挡板
        // LeftFire latches this gate so repeated contacts during one launch start only one
        // LeftBarrerAddForce; RightBarrerBeBefore clears it once the car is through.
        Collider2DEvent.Get(LeftBarrerRightCollider).Event_ColliderEnter2D += delegate (GameObject go, Collision2D other)
        {
            if (other.collider.name == "CarBody" && LeftFire == false)
            {
                LeftFire = true;
                for (int i = 0; i < CarRigiBodys.Length; i++)
                {
                    // Only x is zeroed; each body keeps its vertical speed.
                    CarRigiBodys[i].velocity = new Vector2(0, CardFigerMove._instance.CarBodyRigibody[i].velocity.y);
                }
                barrerstate = BarrerState.LeftToRight;
                CardFigerMove._instance.NOwCarMoveState = CarMoveState.LoseControl;
                StartCoroutine(LeftBarrerAddForce());
            }
        };
        Collider2DEvent.Get(RightBarrerLeftCollider).Event_TriggerExit2D += delegate (GameObject go, Collider2D other)
        {

            if (other.name == ColliderName)
            {
                StartCoroutine(RightBarrerBeBefore());
            }
        };
        #endregion

        #region 右侧挡板
        Collider2DEvent.Get(RightBarrerLeftCollider).Event_ColliderEnter2D += delegate (GameObject go, Collision2D other)
        {
            if (other.collider.name == ColliderName && RightFire == false)
            {
                // RightFire is the mirror latch, cleared by LeftBarrerBeBefore.
                RightFire = true;
                for (int i = 0; i < CarRigiBodys.Length; i++)
                {
                    CarRigiBodys[i].velocity = new Vector2(0, CardFigerMove._instance.CarBodyRigibody[i].velocity.y);
                }
                barrerstate = BarrerState.RightToLeft;
                CardFigerMove._instance.NOwCarMoveState = CarMoveState.LoseControl;
                StartCoroutine(RightBarrerAddForce());
            }
        };
        Collider2DEvent.Get(LeftBarrerRightCollider).Event_TriggerExit2D += delegate (GameObject go, Collider2D other)
        {
            if (other.name == "CarBody")
            {
                StartCoroutine(LeftBarrerBeBefore());
            }
        };
        #endregion
    }

    IEnumerator LeftBarrerAddForce()
    {
        App.MgrAudio.MultPlay("cannon_rotate", 1, 1);

        LeftBarrerTr.PlayForward();
        RightBarrerTr.PlayForward();
        // The launch waits for the left tween to finish swinging before it fires.
        yield return new WaitForSeconds(LeftBarrerTr.duration);
        CardFigerMove._instance.NowCardSate = CarState.Barrer;
        // Making this side a trigger lets the car pass through the gate it was resting on.
        CLLeftBarrerRight.isTrigger = true;
        App.MgrAudio.MultPlay("bow_fire", 1, 1);
        for (int i = 0; i < CarRigiBodys.Length; i++)
        {
            // With the default Speed of 60, every body is set to x = 60 and keeps its current y.
            CarRigiBodys[i].velocity = new Vector2(Speed, CardFigerMove._instance.CarBodyRigibody[i].velocity.y);
        }
    }
    IEnumerator LeftBarrerBeBefore()
    {
        // Only a right-to-left run closes at the left gate; in any other state, leaving this
        // trigger does nothing.
        if (barrerstate == BarrerState.RightToLeft)
        {
            yield return new WaitForSeconds(0.01f);
            for (int i = 0; i < CarRigiBodys.Length; i++)
            {
                CarRigiBodys[i].velocity = new Vector2(0, CardFigerMove._instance.CarBodyRigibody[i].velocity.y);
            }
            CardFigerMove._instance.NOwCarMoveState = CarMoveState.LoseControl;
            App.MgrAudio.MultPlay("cannon_rotate", 1, 1);

            RightBarrerTr.PlayReverse();
            LeftBarrerTr.PlayReverse();
            yield return new WaitForSeconds(RightBarrerTr.duration);
            // The left gate becomes solid again for the next launch.
            CLLeftBarrerRight.isTrigger = false;
            CardFigerMove._instance.NOwCarMoveState = CarMoveState.NormalMove;
            CardFigerMove._instance.NowCardSate = CarState.Normal;
            barrerstate = BarrerState.inBarrer;
            // Clearing the right latch here lets the right gate fire again.
            RightFire = false;
            StartCoroutine(FingerToughPosition());
        }
    }
    IEnumerator RightBarrerBeBefore()
    {
        if (barrerstate == BarrerState.LeftToRight)
        {
            yield return new WaitForSeconds(0.01f);
            for (int i = 0; i < CarRigiBodys.Length; i++)
            {
                CarRigiBodys[i].velocity = new Vector2(0, CardFigerMove._instance.CarBodyRigibody[i].velocity.y);
            }
            CardFigerMove._instance.NOwCarMoveState = CarMoveState.LoseControl;
            RightBarrerTr.PlayReverse();
            LeftBarrerTr.PlayReverse();
            App.MgrAudio.MultPlay("cannon_rotate", 1, 1);

            yield return new WaitForSeconds(RightBarrerTr.duration);
            ClRightBarretLeft.isTrigger = false;
            CardFigerMove._instance.NOwCarMoveState = CarMoveState.NormalMove;
            CardFigerMove._instance.NowCardSate = CarState.Normal;
            barrerstate = BarrerState.inBarrer;
            LeftFire = false;
            StartCoroutine(FingerToughPosition());
        }
    }
    IEnumerator RightBarrerAddForce()
    {
        App.MgrAudio.MultPlay("cannon_rotate", 1, 1);

        LeftBarrerTr.PlayForward();
        RightBarrerTr.PlayForward();
        yield return new WaitForSeconds(RightBarrerTr.duration);
        // Unlike the left launch, this also puts the move state into BarrerState during flight.
        CardFigerMove._instance.NOwCarMoveState = CarMoveState.BarrerState;
        CardFigerMove._instance.NowCardSate = CarState.Barrer;
        ClRightBarretLeft.isTrigger = true;
        App.MgrAudio.MultPlay("bow_fire", 1, 1);
        for (int i = 0; i < CarRigiBodys.Length; i++)
        {
            // A negative x sends the car leftward: with Speed 60, x = -60.
            CarRigiBodys[i].velocity = new Vector2(-Speed, CardFigerMove._instance.CarBodyRigibody[i].velocity.y);

        }
    }

    /// <summary>
    /// The short wait lets input settle before control is handed back. With a finger down, steering
    /// resumes toward the screen half under the first finger. For example, with a width of 1080, x
    /// = 700 is past 540, so Right is set. With no touch, control stays off.
    /// </summary>
    IEnumerator FingerToughPosition()
    {
        yield return new WaitForSeconds(0.1f);
        if (FingerGestures.Touches.Count != 0)
        {
            FingerGestures.Finger FirstTough = FingerGestures.GetFinger(0);
            CardFigerMove._instance.IsControl = true;
            if (FirstTough.Position.x > Screen.width * 0.5f)
            {
                CardFigerMove._instance.Right = true;
            }
            else
            {
                CardFigerMove._instance.Left = true;
            }
        }
        else
        {
            CardFigerMove._instance.IsControl = false;
        }
    }
}
