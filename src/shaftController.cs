/*
 * Each frame while animation is on and the controller is outside the Left/Right span, spawns a
 * shaft under an empty Shafts anchor. It spawns at most one per 1.5 s, and none while the static
 * ShaftsList holds three. Each Shaft detaches on impact and removes itself from the list when it
 * fades.
 */
using UnityEngine;
using System.Collections.Generic;
public class shaftController : MonoBehaviour {

	public Transform 			Left;
	public Transform 			Right;
	public GameObject[]			Shafts;
	public GameObject			ShaftPrefabs;
	private	float				timer;
	/// <summary>
	/// Shared by every controller and every Shaft instance.
	/// </summary>
	public static List<GameObject>		 ShaftsList = new List<GameObject>();
	void Start () {
		Left = GameObject.Find("ESCAnmationLeft").transform;
		Right = GameObject.Find("ESCAnmationRight").transform;

	}

	void Update () {
		DropShaft();
	}
	void DropShaft()
	{
		if(!App.MgrData.IsAnimation)return;
		// The timer keeps running at the cap, so a spawn can follow as soon as a slot frees.
		timer += Time.deltaTime;
		if(ShaftsList.Count >=3)
			return;
		if(transform.position.x < Left.position.x || transform.position.x > Right.position.x)
		{
			for(int i = 0 ; i < Shafts.Length ; i ++)
			{
				if(Shafts[i].transform.childCount < 1 && timer >1.5f)
				{
					// Resetting here makes the remaining anchors fail the 1.5 s test, so at most
					// one anchor fills per frame.
					timer = 0;
					GameObject shaft = (GameObject)Instantiate(ShaftPrefabs , Shafts[i].transform.position , Shafts[i].transform.rotation);
					ShaftsList.Add(shaft);
					shaft.transform.parent = Shafts[i].transform;
					shaft.transform.localScale = Vector3.one;
					shaft.GetComponent<Shaft>().IsBecomeKind = true;
				}
			}
		}
	}

}
