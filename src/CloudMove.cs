/*
 * Moves each cloud right at 0.5 units per second and jumps it back to LeftBorder once its local x
 * passes RightBorder, so the clouds loop.
 */
using UnityEngine;

public class CloudMove : MonoBehaviour {
	public Transform[] Clouds;
	public float LeftBorder;
	public float RightBorder;
	void FixedUpdate ()
	{
		SingleCloudMove();
	}
	/// <summary>
	/// 小车道单层云的移动
	/// </summary>
	void SingleCloudMove()
	{
		foreach(Transform cloud in Clouds)
		{
			if(cloud.localPosition.x > RightBorder)
			{
				cloud.localPosition = new Vector3(LeftBorder , cloud.localPosition.y , cloud.localPosition.z);
			}
			cloud.Translate(Vector3.right * 0.5f * Time.deltaTime);
		}
	}
}
