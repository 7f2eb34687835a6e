using UnityEngine;

public class AddMass : MonoBehaviour
{

	// Use this for initialization
	void Start () 
    {
        // Keeps this object clear of layers 8, 9 and 20 through layer 18.
        Physics2D.IgnoreLayerCollision(8, 18);
        Physics2D.IgnoreLayerCollision(9, 18);
        Physics2D.IgnoreLayerCollision(20, 18);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnEnable()
    {
        // Each time it is enabled, y is reset to 0.82 with x kept.
        transform.localPosition = new Vector3(transform.localPosition.x, 0.82f, 0);
    }
}
