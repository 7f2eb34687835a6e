/*
 * Fades this sprite out over time and destroys it. The fade rule alone would reach alpha 0.05 at
 * about 3.44 s, so the 3-second Destroy in Start removes it first, at alpha about (255 - 211.5) /
 * 255 ≈ 0.17.
 */
using UnityEngine;

public class AnimationPrefabSelf : MonoBehaviour {

    float IsBeKindTime = 0;
	// Use this for initialization
	void Start ()
    {
        Physics2D.IgnoreLayerCollision(14, 25);
        Destroy(this.gameObject, 3);
	}
    void Update()
    {
        ToBeTransparent();
    }
    void ToBeTransparent()
    {
        IsBeKindTime += Time.deltaTime;
        GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, (255 - 70.5f * IsBeKindTime) / 255);
        if (GetComponent<SpriteRenderer>().color.a < 0.05f)
        {
            Destroy(this.gameObject);
        }
    }
}
