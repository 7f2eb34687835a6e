/*
 * Colours one selectable car by its assembly state and plays its completion fireworks. Awake first
 * restores the camera to the saved car position. It then fires the car's fireworks, tints it full
 * colour, or greys its sprites. OnTweenFinished plays a random firework sound and a particle
 * prefab that lasts 2 s.
 */
using UnityEngine;
using System.Collections;

public class CarColorTranslate : MonoBehaviour {
	SpriteRenderer[] spriterenders;
	public int id;
	public static CarColorTranslate _instance;
	void Awake(){
		_instance = this;
		spriterenders = transform.GetComponentsInChildren<SpriteRenderer> ();
		// A Pos of 0 means no saved position, so the camera stays where it is.
		if (App.MgrData.Pos != 0) {
						Camera.main.transform.position = new Vector3 (App.MgrData.Pos, Camera.main.transform.position.y, Camera.main.transform.position.z);
				}
		// An assembled car whose fireworks have not yet shown, with IsShowFire set, fires once;
		// both flags are updated so it does not repeat.
		if (App.MgrData._AssState [id]&&!App.MgrData._showTween [id]&&App.MgrData.IsShowFire) {
						OnTweenFinished ();
						App.MgrData._showTween [id] = true;
						App.MgrData.IsShowFire=false;
				} else if (App.MgrData._AssState [id]) {
						foreach (SpriteRenderer sp in spriterenders) {
								sp.color = new Color (1f, 1f, 1f, 1);
						}
				} else {
						foreach (SpriteRenderer sp in spriterenders) {
								sp.color = new Color (0.4f, 0.4f, 0.4f, 1);
						}
				} 
		}
	IEnumerator ColorTranslateBecome(){
		bool IsBreak=false;
			while (true) {
					foreach (SpriteRenderer sp in spriterenders) {
							// Each fixed step moves the colour 0.5 x deltaTime of the way to
							// white; the loop ends once any sprite's red reaches 0.98.
							sp.color = Color.Lerp (sp.color, new Color (1f, 1f, 1f, 1f), Time.deltaTime * 0.5f);
							if (sp.color.r >= 0.98f) {	
									IsBreak=true;
							}
							print(sp.color.r);
					}
					if(IsBreak) {
						break;
					}
					
					yield return new WaitForFixedUpdate ();
			}
	}


	public void OnTweenFinished(){
		string[] fireMusicNames = new string[3]{"fireworks_1"
			,"fireworks_2"
			,"fireworks_3"};
		// The upper bound is exclusive, so index is 0, 1 or 2.
		int index=Random.Range(0,3);
		App.MgrAudio.Play (fireMusicNames [index]);
		if (id == 1) {
				// Car id 1 gets its own particle prefab; every other id shares the default one.
				App.MgrPrefab.Create ("CarCompleteParCold", transform.position, (go) => {
					go.transform.position = transform.position;
					Destroy (go, 2f);
				});
		} else {
				App.MgrPrefab.Create ("CarCompletePar", transform.position, (go) => {
						go.transform.position = transform.position;
					Destroy (go, 2f);
				});
		}
	}
}
