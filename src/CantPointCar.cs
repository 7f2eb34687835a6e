/*
 * Only in HasRing scenes, finds two marker objects by name. Every 0.1 s it checks whether this
 * object's x lies strictly between them, and if so sets the singleton car's IsPointCar to false.
 * Nothing here sets the flag back to true, and the loop never ends.
 */
using UnityEngine;
using System.Collections;

public class CantPointCar : MonoBehaviour {
    public Transform CantLeftPos;
    public Transform CantRightPos;
	// Use this for initialization
	void Start () {
        switch (CamereaTest._instance.NowSceneType)
        {
            case SceneType.HasRing:
                // Any transforms assigned in the scene are replaced by the result of a name lookup
                // here.
                CantLeftPos = GameObject.Find("ContPointLeft").transform;
                CantRightPos = GameObject.Find("ContPointRight").transform;
                StartCoroutine(ShowCollider());
                break;
            case SceneType.NoRing:
                break;
            default:
                break;
        }
	}
    IEnumerator ShowCollider()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.1f);
            if (transform.position.x > CantLeftPos.position.x
                && transform.position.x < CantRightPos.position.x)
            {
                CardFigerMove._instance.IsPointCar = false;
            }
        }
    }
}
