/*
 * Shows the listed car whose name matches CarName and hides every other; if nothing matches, all
 * are hidden.
 */
using UnityEngine;

public class CarShow : MonoBehaviour {
	public GameObject[] CarS;
	public void ShowCar(string CarName){
		foreach (GameObject go in CarS) {
						if (go.name == CarName) {
								if (!go.activeSelf) {
								go.SetActive (true);
						}
								} else {
						go.SetActive (false);
				}
				}
	}
}
