using UnityEngine;
using System.Collections;

public class AmbulanceAnimationController : MonoBehaviour {
    public Transform PatientTRs;
    bool IsDrop = false;
	// Use this for initialization
	void Start () {
        StartCoroutine(DropPatient());
	}
    private void PatientAnimation()
    {
        if (!CardFigerMove._instance.IsRing)
        {
            Instantiate(App.MgrResource.Load("AnimationPrefab/PatientPrefab") as GameObject, PatientTRs.position, PatientTRs.rotation);
        }
    }
    
    void OnTriggerEnter2D()
    {
        // Enter sets the flag and Exit clears it, so only a fresh entry starts a drop, unless the
        // car leaves again before the next poll.
        IsDrop = true;
        
    }
    void OnTriggerExit2D()
    {
        IsDrop = false;
    }
    IEnumerator DropPatient()
    {
        while (true)
        {
            if (IsDrop)
            {
                // The patient spawns one second after entry, and only when the car is not in ring
                // mode.
                yield return new WaitForSeconds(1);
                PatientAnimation();
                IsDrop = false;
            }
            else
            {
                yield return new WaitForSeconds(0.05f);
            }
        }
    }
}
