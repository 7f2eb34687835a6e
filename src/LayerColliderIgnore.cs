/*
 * Exposes Physics2D.IgnoreLayerCollision through a static _instance set in Awake; the setting
 * applies to the layer pair globally.
 */
using UnityEngine;

public class LayerColliderIgnore : MonoBehaviour {
	public static	LayerColliderIgnore _instance;
	void Awake()
	{
		_instance = this;
	}
	public void IgnoreCollider(int a , int b ,bool Ignore)
	{
		Physics2D.IgnoreLayerCollision(a , b , Ignore);
	}

}
