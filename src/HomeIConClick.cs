/*
 * Shakes the icon, plays a sound and loads Start after 0.8 s; IsClick allows only the first click.
 */
using UnityEngine;

public class HomeIConClick : MonoBehaviour {
	bool IsClick;
	void OnClick(){
		if (!IsClick) {
			App.MgrTool.TweenShake (this.gameObject,0.0f);
			App.MgrAudio.Play ("index_truck_press");
			App.MgrLevel.Load("Start",0.8f,LoadType.LoadingCacheStreamFadeAsync);
			IsClick=true;
		}
	}
}
