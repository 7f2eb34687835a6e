/*
 * Plays a short welding flash: the child Animator's object is removed after 0.52 s and this object
 * after 0.6 s. Start runs only once the object is first active, so the countdown starts when
 * SetFireActive shows it.
 */
using UnityEngine;

public class FireAniamationControl : MonoBehaviour
{
    private Animator FireAnimator;
    private void Start()
    {
        FireAnimator = GetComponentInChildren<Animator>();
        if (FireAnimator != null)
        {
            Destroy(FireAnimator.gameObject, 0.52f);
        }

        Destroy(gameObject, 0.6f);
    }
}
