/*
 * Tracks ground contact for one wheel and plays the landing sound after a real fall. A ToughGround
 * prefab is spawned at the wheel and parented beside it. Leaving that trigger marks the wheel as
 * out. A collision while both this wheel and the BhWheelStayGround wheel are off the ground, and
 * while out, plays the fall-hit sound and clears CardFigerMove.IsFiedAngle. Leaving a
 * SpringBoardUp collider sets IsFiedAngle.
 */
using UnityEngine;

public class BeWheelStayGround : MonoBehaviour
{
    public static BeWheelStayGround _instance;
    public bool StayGround;
    public bool IsOnGround;
    public GameObject ToughGroundCollider;
    public bool IsOut;

    void Awake()
    {
        _instance = this;
    }
    void Start()
    {
        ToughGroundCollider = Instantiate(App.MgrResource.Load<GameObject>("ToughGround", ResourceRoot.PrefabRoot), gameObject.transform.position, Quaternion.identity) as GameObject;
        ToughGroundCollider.transform.parent = gameObject.transform.parent;
        ToughGroundCollider.transform.localScale = Vector3.one;
        Collider2DEvent.Get(gameObject).Event_ColliderEnter2D += delegate (GameObject go, Collision2D other)
        {
            // Checking the other wheel's StayGround means the sound only plays if both wheels were
            // airborne, not when one wheel touches down while the other rolls.
            if (StayGround == false && BhWheelStayGround._instance.StayGround == false)
            {
                if (IsOut)
                {
                    App.MgrAudio.Play("car_falldown_hit", false, 1, 1);
                    CardFigerMove._instance.IsFiedAngle = false;
                    IsOut = false;
                }
            }
        };
        Collider2DEvent.Get(gameObject).Event_ColliderStay2D += delegate (GameObject go, Collision2D other)
        {
            IsOut = false;
            StayGround = true;
            // StayGround is set for any collider, but IsOnGround only for objects tagged Ground;
            // both are cleared on any exit.
            if (other.collider.tag == "Ground")
            {
                IsOnGround = true;
            }
        };
        Collider2DEvent.Get(gameObject).Event_ColliderExit2D += delegate (GameObject go, Collision2D other)
        {
            StayGround = false;
            IsOnGround = false;
            if (other.collider.name == "SpringBoardUp")
            {
                CardFigerMove._instance.IsFiedAngle = true;
            }
        };
        Collider2DEvent.Get(ToughGroundCollider).Event_TriggerExit2D += delegate (GameObject go, Collider2D other)
        {
            IsOut = true;
        };
    }
}
