using UnityEngine;

public class IgnoreLayerCollider : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Layers 20 and 26 never collide with each other in 2D physics anywhere in the scene.
        Physics2D.IgnoreLayerCollision(20, 26, true);


    }
	
}
