/*
 * Raises this sprite's sorting order to 16 when a Ground-tagged collider enters; nothing here
 * lowers it again.
 */
using UnityEngine;

public class DoubleCarUpSupport : MonoBehaviour {

	private SpriteRenderer UpSupportRender;
	// Use this for initialization
	void Start () {
		UpSupportRender = transform.GetComponent<SpriteRenderer>();
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.tag == "Ground")
		{
			UpSupportRender.sortingOrder = 16;
		}
	}
}
