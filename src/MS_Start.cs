/*
 * Scene class whose Lock and Unlock overrides mark non-free content on the selection screen, each
 * calling the base method first. Lock shows lock sprites on non-free cars, and greys non-free
 * players behind a white lock sprite. Unlock hides the car lock objects and greys cars that are
 * not yet assembled. It also restores non-free players and show cars to full colour.
 */
using UnityEngine;

public class MS_Start : MgrScene {
	public GameObject[] SelectCarGameobjects;

	public GameObject[] Players;
	public GameObject[] ShowCars;

	public override void Lock(){
		base.Lock ();
				for (int i=0; i<SelectCarGameobjects.Length; i++) {
			
				// Cars marked free by CarDrag are left untouched.
				if(!SelectCarGameobjects[i].GetComponent<CarDrag>().IsFree){
					SelectCarGameobjects[i].GetComponent<CarDrag>().Lock.SetActive(true);
						SelectCarGameobjects[i].transform.FindChild("Lock").gameObject.SetActive (true);
						SelectCarGameobjects[i].transform.FindChild("Lock").GetComponent<SpriteRenderer>().color=new Color(1,1,1);
				}
				}

				for (int i=0; i<Players.Length; i++) {
						if(!Players[i].GetComponent<PlayerFree>().isfree){
						Players[i].transform.FindChild("Lock").gameObject.SetActive (true);
						// The grey pass covers every child sprite, the lock included, so the lock
						// is reset to white afterwards.
						SpriteRenderer[] renderers=Players[i].GetComponentsInChildren<SpriteRenderer>();
						for(int j=0;j<renderers.Length;j++){
							renderers[j].color=new Color(0.5f,0.5f,0.5f);
						}
						Players[i].transform.FindChild("Lock").gameObject.SetActive (true);
						Players[i].transform.FindChild("Lock").GetComponent<SpriteRenderer>().color=new Color(1,1,1);
		        }	
				}
	}
	public override void Unlock(){
		base.Unlock ();
				for (int i=0; i<SelectCarGameobjects.Length; i++) {
						if (!SelectCarGameobjects [i].GetComponent<CarDrag> ().IsFree) {
			
								SelectCarGameobjects [i].GetComponent<CarDrag>().Lock.SetActive(false);
								// Unassembled cars are greyed to 0.4, the same tint
								// CarColorTranslate uses.
								if (!App.MgrData._AssState [SelectCarGameobjects [i].GetComponent<CarColorTranslate> ().id]) {
									Transform[] trans=SelectCarGameobjects[i].GetComponentsInChildren<Transform>();
								foreach(Transform tran in trans){
						
									SpriteRenderer sprite=tran.GetComponent<SpriteRenderer>();
									if(sprite!=null){
										sprite.color =new Color(0.4f,0.4f,0.4f,1);
									}
								}
				
				}	
						
					}
				}

				for (int i=0; i<Players.Length; i++) {
						if(!Players[i].GetComponent<PlayerFree>().isfree){
						Players[i].transform.FindChild("Lock").gameObject.SetActive (false);
						SpriteRenderer[] renderers=Players[i].GetComponentsInChildren<SpriteRenderer>();
						for(int j=0;j<renderers.Length;j++){
							renderers[j].color=new Color(1,1,1);
						}
		        }	
				}
				// Each ShowCars entry is read through a PlayerFree component and must have a Lock
				// child.
				foreach (GameObject go in ShowCars) {
						if(!go.GetComponent<PlayerFree>().isfree){
								go.transform.FindChild("Lock").gameObject.SetActive (false);
								SpriteRenderer[] renderers=go.GetComponentsInChildren<SpriteRenderer>();
								for(int j=0;j<renderers.Length;j++){
										renderers[j].color=new Color(1,1,1);
								}
						}	
				}
	}
}
