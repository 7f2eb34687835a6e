/*
 * Destroys this object 300 seconds after it is enabled.
 */
using UnityEngine;

public class StartCollider : MonoBehaviour {

	void OnEnable() {
        Destroy(this.gameObject, 300f);
	}
	
}
