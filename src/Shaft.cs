/*
 * Fades the shaft in, then gives it a light Rigidbody2D. When it hits anything other than a car,
 * wheel, saw or LeftBorder, it detaches and fades out, then leaves shaftController.ShaftsList and
 * is destroyed.
 */
using UnityEngine;

public class Shaft : MonoBehaviour {
	public bool 	IsChangeApha;
	private float 	Alphatime;
	private float 	IsBeKindTime;
	public bool 	IsBecomeKind = true;
	void Start () {
		Physics2D.IgnoreLayerCollision(25 , 20);
	}
		
	void Update () {
		ToBeKind();
		ToBeTransparent();
	}
	void OnCollisionEnter2D(Collision2D other)
	{
		if(other.collider.tag !="Car" && other.collider.tag != "Wheel"
		   && other.collider.tag != "Saw" && other.collider.tag != "LeftBorder")
		{
			IsChangeApha = true;
			transform.parent = null;

		}
	}
	void ToBeKind()
	{
		if(IsBecomeKind)
		{
			Alphatime += Time.deltaTime;
			// Alpha is 90·t/255, so crossing 0.95 takes about 2.7 s (0.95 × 255 / 90).
			GetComponent<SpriteRenderer>().color = new Color(1 , 1, 1 , 90 * Alphatime / 255);
			if(GetComponent<SpriteRenderer>().color.a > 0.95)
			{
				IsBecomeKind = false;
				gameObject.AddComponent<Rigidbody2D>().mass = 0.1f;
				Alphatime = 0;
			}
		}
	}
	void ToBeTransparent()
	{
		if(IsChangeApha)
		{
			IsBeKindTime += Time.deltaTime;
			// Alpha is 1 − 50.5·t/255, so it drops below 0.05 after about 4.8 s (0.95 × 255 /
			// 50.5).
			GetComponent<SpriteRenderer>().color = new Color(1 , 1, 1 , (255 - 50.5f * IsBeKindTime) / 255);
			if(GetComponent<SpriteRenderer>().color.a < 0.05)
			{
				IsChangeApha = false;
				// Frees a slot under shaftController's cap of three live shafts.
				shaftController.ShaftsList.Remove(gameObject);
				Destroy(gameObject);
			}
		}
	}
}
