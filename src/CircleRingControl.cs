/*
 * Each CarBody entry flips a hinge's upper angle limit between -120.5 and 0 degrees and frees the
 * ring body's rotation. One second later the ring's angle is locked again.
 */
using UnityEngine;
using System.Collections;
public class CircleRingControl : MonoBehaviour 
{
    public HingeJoint2D CircleJoint2D;
    public Rigidbody2D CircleRingRigibody;
    private bool IsOpen;
    JointAngleLimits2D Limits;
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.name=="CarBody")
        {
            // limits is a struct, so a copy is edited and then written back; editing the field
            // alone would not reach the joint.
            Limits = CircleJoint2D.limits;
            if (IsOpen)
            {
                Limits.max = 0;
                CircleJoint2D.limits= Limits;
                IsOpen = false;
                CircleRingRigibody.fixedAngle = false;
            }
            else if (!IsOpen)
            {
                IsOpen = true;
                Limits.max = -120.5f;
                CircleJoint2D.limits = Limits;
                CircleRingRigibody.fixedAngle = false;

            }
            StartCoroutine(MakeFixedAngleTrue());
        }
    }
    IEnumerator MakeFixedAngleTrue()
    {
        yield return new WaitForSeconds(1);
        CircleRingRigibody.fixedAngle = true;
    }
}
