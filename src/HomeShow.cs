/*
 * Hides this object at start when the main camera begins at x 20 or beyond; the camera position is
 * also logged.
 */
using UnityEngine;

public class HomeShow : MonoBehaviour {

    // Use this for initialization
    void Start () {
        print(Camera.main.transform.position.x);
        if (Camera.main.transform.position.x >= 20f)
        {
            print("ASDASD");
            gameObject.SetActive(false);
        }
    }
	
}
