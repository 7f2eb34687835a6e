/*
 * Ground-contact tracker for the second wheel, mirroring BeWheelStayGround. It spawns its own
 * ToughGround trigger next to the wheel, and leaving that trigger sets IsOut. A landing while both
 * wheels have StayGround false plays the fall-hit sound once and clears CardFigerMove.IsFiedAngle.
 * Continuous contact resets IsOut and sets StayGround, and sets IsOnGround only against
 * Ground-tagged colliders. Any exit clears both, and leaving SpringBoardUp sets IsFiedAngle.
 */
using UnityEngine;

public class BhWheelStayGround : MonoBehaviour
{
    public static BhWheelStayGround _instance;
    public bool IsOnGround;
    public bool StayGround;
    public bool IsOut;
    private GameObject ToughGroundCollider;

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
            // The landing sound needs both wheels airborne (this one and BeWheelStayGround) plus
            // IsOut, which is cleared again right after so it plays once per fall.
            if (StayGround == false && BeWheelStayGround._instance.StayGround == false)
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
