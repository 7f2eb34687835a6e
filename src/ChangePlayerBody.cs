/*
 * Reads the chosen character key from the "PlayerName" preference on Start, then loads that
 * character's body, head and arm sprites through App.MgrPrefab.CreateSprite and puts them on this
 * object's renderer and on its "head" and "arm" children. The arm request is issued only from
 * inside the head callback, and the arm callback calls FadeScene.FadeIn, so the fade follows head
 * and arm. The body request is not chained, so nothing orders it against the fade. A key that
 * matches no case falls back to the Racerman resources.
 */
using UnityEngine;
using System.Text;
using System.Collections.Generic;
using LitJson;
public class ChangePlayerBody : MonoBehaviour {
	private SpriteRenderer BodyRender;
	private SpriteRenderer HeadRender;
	private SpriteRenderer ArmRender;
	private string SpriteName;
	/// <summary>
	/// 用于判断车更换后的皮肤 
	/// </summary>
	static Dictionary<string, int> ii;
	void Start () {
		BodyRender = GetComponent<SpriteRenderer>();
		// FindChild searches direct children only; without a "head" or "arm" child the lookup
		// returns null and GetComponent throws here.
		HeadRender = transform.FindChild("head").GetComponent <SpriteRenderer>();
		ArmRender = transform.FindChild("arm").GetComponent<SpriteRenderer>();
		// An unset preference matches no case below and takes the default branch.
		SpriteName = PlayerPrefs.GetString("PlayerName");
		FindSprite(SpriteName);
	}
	void FindSprite(string name)
	{
		// Matching is exact and case-sensitive; the cases differ only in the resource prefix
		// passed to CreateSprite.
		switch (SpriteName)
		{
			case "Racerman":
				// Independent of the head/arm chain below; its callback may land before or after
				// the fade starts.
				App.MgrPrefab.CreateSprite("RacerManBody", delegate(Sprite sp) {
					BodyRender.sprite = sp;
				});
				App.MgrPrefab.CreateSprite("RacerManHead", delegate(Sprite sp) {
					HeadRender.sprite = sp;
					// Requested only once the head sprite has arrived, so setting the arm and
					// starting the fade are always the last steps.
					App.MgrPrefab.CreateSprite("RacerManArm", delegate(Sprite spr) {
						ArmRender.sprite = spr;
						FadeScene.FadeIn();
					});
				});
				break;
			case "FireMan":
				App.MgrPrefab.CreateSprite("FireManBody", delegate(Sprite sp) {
					BodyRender.sprite = sp;
				});
				
				App.MgrPrefab.CreateSprite("FireManHead", delegate(Sprite sp) {
					HeadRender.sprite = sp;
					App.MgrPrefab.CreateSprite("FireManArm", delegate(Sprite spr) {
						ArmRender.sprite = spr;
						FadeScene.FadeIn();
					});
				});
				break;
			case "Ninja":
				App.MgrPrefab.CreateSprite("NinjaBody", delegate(Sprite sp) {
					BodyRender.sprite = sp;
				});
				
				App.MgrPrefab.CreateSprite("NinjaHead", delegate(Sprite sp) {
					HeadRender.sprite = sp;
					App.MgrPrefab.CreateSprite("NinjaArm", delegate(Sprite spr) {
						ArmRender.sprite = spr;
						FadeScene.FadeIn();
					});
				});
				break;
			case "Police":
				App.MgrPrefab.CreateSprite("PoliceBody", delegate(Sprite sp) {
					BodyRender.sprite = sp;
				});
				
				App.MgrPrefab.CreateSprite("PoliceHead", delegate(Sprite sp) {
					HeadRender.sprite = sp;
					App.MgrPrefab.CreateSprite("PoliceArm", delegate(Sprite spr) {
						ArmRender.sprite = spr;
						FadeScene.FadeIn();
					});
				});
				break;
			case "Indians":
				App.MgrPrefab.CreateSprite("IndiansBody", delegate(Sprite sp) {
					BodyRender.sprite = sp;
				});
				
				App.MgrPrefab.CreateSprite("IndiansHead", delegate(Sprite sp) {
					HeadRender.sprite = sp;
					App.MgrPrefab.CreateSprite("IndiansArm", delegate(Sprite spr) {
						ArmRender.sprite = spr;
						FadeScene.FadeIn();
					});
				});
				break;
			case "Robot":
				App.MgrPrefab.CreateSprite("RobotBody", delegate(Sprite sp) {
					BodyRender.sprite = sp;
				});
				
				App.MgrPrefab.CreateSprite("RobotHead", delegate(Sprite sp) {
					HeadRender.sprite = sp;
					App.MgrPrefab.CreateSprite("RobotArm", delegate(Sprite spr) {
						ArmRender.sprite = spr;
						FadeScene.FadeIn();
					});
				});
				break;
			case "Knight":
				App.MgrPrefab.CreateSprite("KnightBody", delegate(Sprite sp) {
					BodyRender.sprite = sp;
				});
				
				App.MgrPrefab.CreateSprite("KnightHead", delegate(Sprite sp) {
					HeadRender.sprite = sp;
					App.MgrPrefab.CreateSprite("KnightArm", delegate(Sprite spr) {
						ArmRender.sprite = spr;
						FadeScene.FadeIn();
					});
				});
				break;
			case "RacerWoman":
				App.MgrPrefab.CreateSprite("RacerWomanBody", delegate(Sprite sp) {
					BodyRender.sprite = sp;
				});
				
				App.MgrPrefab.CreateSprite("RacerWomanHead", delegate(Sprite sp) {
					HeadRender.sprite = sp;
					App.MgrPrefab.CreateSprite("RacerWomanArm", delegate(Sprite spr) {
						ArmRender.sprite = spr;
						FadeScene.FadeIn();
					});
				});
				break;
			// Any other key, including an empty one, reuses the Racerman body, head and arm.
			default:
				App.MgrPrefab.CreateSprite("RacerManBody", delegate(Sprite sp) {
					BodyRender.sprite = sp;
				});
				App.MgrPrefab.CreateSprite("RacerManHead", delegate(Sprite sp) {
					HeadRender.sprite = sp;
					App.MgrPrefab.CreateSprite("RacerManArm", delegate(Sprite spr) {
						ArmRender.sprite = spr;
						FadeScene.FadeIn();
					});
			    });
				break;
		}
	
	}
}
