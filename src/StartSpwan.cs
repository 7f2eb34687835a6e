using UnityEngine;

public class StartSpwan : MonoBehaviour {
	public GameObject StartPrefab;
	public Transform[] StartPoss;
	private void OnBecameVisible() 
	{
		// The first spawn point keeps its instance as a child, so a child there means this set was
		// already spawned and visibility repeats are skipped.
		if (StartPoss [0].childCount > 0) {
				return;
		}
		GameObject go=Instantiate(StartPrefab,StartPoss[0].position,Quaternion.identity) as GameObject;
		go.transform.parent=StartPoss[0];
		for(int i =1;i<StartPoss.Length;i++)
		{
			// Only the first instance is parented; the others stay unparented and are not counted
			// by the check above.
			Instantiate(StartPrefab,StartPoss[i].position,Quaternion.identity);
		}

	}


}
