/*
 * Starts a looping background track and keeps the camera at its starting offset from Targets,
 * clamped to at most 15.2 in y and at least -192 in x.
 */
using UnityEngine;
public class FollowTarget2 : MonoBehaviour 
{
    public Transform Targets;
    Vector3 follow;
    void Start () 
    {
        App.MgrAudio.Play("loop7_test-drive_loop", true, 0.25f);
        follow = transform.position - Targets.position;
    }
    void LateUpdate()
    {
        transform.position = Targets.position + follow;
        Vector3 position = transform.position;
		if (position.y>15.2f)
		{
            transform.position = new Vector3(position.x, 15.2f, position.z);
		}
        // For example, a target that puts the camera at x -200 clamps it to -192 and sets
        // IsCameraBorder; any x to the right clears it.
        if (transform.position.x < -192f)
        {
            transform.position = new Vector3(-192f, transform.position.y, transform.position.z);
            CardFigerMove._instance.IsCameraBorder = true;
        }
        else
        {
            CardFigerMove._instance.IsCameraBorder = false;
        }
    }
}
