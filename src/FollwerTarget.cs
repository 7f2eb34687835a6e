/*
 * Camera follow: keeps the offset from Targets captured at Start, clamps x at LeftBorder, and
 * tells the car when the clamp applies so it splits touches at its own screen x.
 */
using UnityEngine;
using LitJson;


public class FollwerTarget : MonoBehaviour {

    public Transform Targets;
    private Vector3 follow;
    public float LeftBorder;
    void Start()
    {
        App.MgrAudio.Play(gameObject, "loop7_test-drive_loop", true, 0.25f, 1);
        // Offset captured once.
        follow = transform.position - Targets.position;
    }

    void LateUpdate()
    {
        transform.position = Targets.position + follow;
        if (transform.position.x < LeftBorder)
        {
            transform.position = new Vector3(LeftBorder, transform.position.y, transform.position.z);
            CardFigerMove._instance.IsCameraBorder = true;
        }
        else
        {
            CardFigerMove._instance.IsCameraBorder = false;
        }
    }
}
