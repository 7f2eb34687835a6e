/*
 * On start, moves the object's local x to LeftBorderPos only when the aspect ratio is above 1.7
 * (for example, 1920/1080 ≈ 1.78); otherwise the scene position stays. Local z becomes 0.
 */
using UnityEngine;

public class BorderLeft : MonoBehaviour {
    public float LeftBorderPos;
	// Use this for initialization
	void Start () {
        if ((float)Screen.width / Screen.height > 1.7f)
        {
            transform.localPosition = new Vector3(LeftBorderPos, transform.localPosition.y, 0);        
        }
	}
}
