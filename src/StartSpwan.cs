using UnityEngine;

public class StartSpwan : MonoBehaviour {
	public GameObject StartPrefab;
	public Transform[] StartPoss;
	private bool IsSpwan;
	private void OnBecameVisible() 
	{
		// The set spawns once; visibility repeats are skipped, even after a star was collected.
		if (IsSpwan) {
				return;
		}
		IsSpwan = true;
		GameObject go=Instantiate(StartPrefab,StartPoss[0].position,Quaternion.identity) as GameObject;
		go.transform.parent=StartPoss[0];
		for(int i =1;i<StartPoss.Length;i++)
		{
			// Only the first instance is parented; the others stay unparented.
			Instantiate(StartPrefab,StartPoss[i].position,Quaternion.identity);
		}

	}


}
