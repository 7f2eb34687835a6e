/*
 * Drives the main camera across a car-selection strip and a driver-selection area, and turns taps
 * on tagged objects into selections and scene loads. Each frame, Update runs CameraMove,
 * BackScreen and GoButtonShow. CameraMove eases the camera to targetPos while IsChooseCar is
 * false, and BackScreen springs it back into range while IsChooseCar is true. GoButtonShow hides
 * the go button whenever the camera is away from the driver area. Taps are resolved 0.1 s late in
 * WaitTime, so a drag that has started cancels them. IsClickButton, BeenChooseCar and
 * IsBackChooseCarPos are shared flags that stop buttons firing twice and mark a return in
 * progress.
 */
using UnityEngine;
using System.Collections;
using LitJson;

public enum BackMode
{
	normal,
	left,
	right,
}

public class CameraController : MonoBehaviour {
	/// <summary>
	/// The home game object.
	/// </summary>
	public GameObject HomeGamObject;

	public GameObject GoButton;
	public GameObject BackButton;
	/// <summary>
	/// Set in Awake, so other scripts reach the last instance to wake.
	/// </summary>
	public static CameraController _instance;
	public BackMode CameraBackModel;
	public bool IsDrag;
	public UIDragObject[] ScreenDrags;
	public GameObject ShowCarGameObject;
	TweenScale CarScalTween;
	GameObject CameraGameObject;
	Transform CameraTrs ;
	public bool IsCanDrag=true ;
	public bool IsChooseCar=true;
	/// <summary>
	/// Camera x recorded when a car is tapped; OnPayClose returns the camera here.
	/// </summary>
	float PointCameraPosx;
	bool IsBackChooseCarPos=false;
	bool move = false;

	public float speed;
	bool BeenChooseCar=false;
	/// <summary>
	/// Speed of CameraMove in units per second; CarComplete and WaitTweenFinsh raise it to 30.
	/// </summary>
	float Smoothing=2;
	/// <summary>
	/// The x that CameraMove heads for: 25 is the driver area, and other values come from a
	/// recorded car position.
	/// </summary>
	float targetPos = -6;
	bool IsClickButton;
	public bool IsChoosePlayer=true;
	/// <summary>
	/// Set when a return finishes; the next drag uses it once to clear the return flags.
	/// </summary>
	bool IsBackCanDrag;
	public MS_Start StartObject;
	bool ShowFore;
	public GameObject SelectedPlayer;
	void Awake(){
		_instance = this;
		CameraTrs = GameObject.FindGameObjectWithTag ("MainCamera").transform;
	}
	void Start () {
		App.MgrAudio.Play ("stage_loop_testdrive",true,0.5f);
		// Clears any earlier driver choice on entry; CarName is kept only when a finished car is
		// waiting to be shown.
		PlayerPrefs.SetString ("PlayerName", null);
		if (App.MgrData.HasCompleteCar) {
				CarComplete();
						}else{
							PlayerPrefs.SetString("CarName",null);
						}

	
	}
	
	// Update is called once per frame
	void Update () {
		CameraMove ();
		BackScreen ();
		GoButtonShow ();
	}
	void CameraMove () {
				if (!IsChooseCar) {
						// Z is forced to -10 while x moves at Smoothing units per second; for
						// example, at 30 and 60 fps each step is 0.5.
						CameraTrs.position = Vector3.MoveTowards (CameraTrs.position, new Vector3 (targetPos, CameraTrs.position.y, -10), Smoothing * Time.deltaTime);
						float dis = Mathf.Abs (CameraTrs.position.x - targetPos);
						// The back button appears once the camera is within 1 unit of x = 25, for
						// example from x = 24 on.
						if(targetPos==25&&dis<=1){
							BackButton.SetActive(true);
						}
						if (IsBackChooseCarPos) {
								// Once the return reaches x = 6 or below, the home icon and tap
								// detection come back.
								if (CameraTrs.position.x <= 6) {
										HomeGamObject.SetActive (true);
										GetComponent<FingerDownDetector>().enabled =true;

								}
								if (dis <= 0.1f) {
										// Fireworks play only if the first frame within 0.1 is
										// also within 0.05, and ShowFore limits them to one run.
										if (dis <= 0.05f &&!ShowFore) {
												ShowFire();
										}
										// Handing back to choose-car mode stops CameraMove and
										// lets BackScreen and the drag clamp take over.
										IsChooseCar = true;
										CameraBackModel = BackMode.normal;
										IsBackCanDrag = true;
										IsBackChooseCarPos = false;
										IsClickButton=false;
								}
						}
				}
		}
	void OnFingerDown(FingerEvent fingerEvent){
		StartCoroutine(WaitTime());
	}
	void OnDrag(){
		CameraBackModel=BackMode.normal;
		IsDrag = true;
		// While choosing, x is clamped to [-24, 0]; a drag to x = 2 snaps back to 0.
		CameraTrsContrll ();
		IsCanDrag = true;
		// The first drag after a return clears the flags left by the return so that taps work
		// again.
		if (IsBackCanDrag) {
				IsChooseCar = true;
				IsBackChooseCarPos = false;
				IsClickButton=false;
				IsBackCanDrag = false;
		}
	
	}
	void OnDragEnd(){
		IsDrag = false;
	// Picks the spring-back direction that BackScreen then carries out.
	CameraComeBack ();
	}
	void CanDrag(){
		GetComponent<UIDragObject>().enabled =true;
		IsChooseCar = true;
		CameraBackModel=BackMode.normal;
	}
	IEnumerator WaitTime(){
		yield return new WaitForSeconds (0.1f);
		if (!IsDrag) {
				// The object is read after the delay, so it is whatever UICamera reports at that
				// moment.
				CameraGameObject=UICamera.currentObject;
			if(CameraGameObject ==null){
				yield break;}
				if (CameraGameObject.tag == "Car") {

				PointCameraPosx=CameraTrs.position.x;
				// The collider stays off while a car is chosen; BackButtonClick and OnPayClose
				// switch it back on.
				GetComponent<BoxCollider2D>().enabled=false;

					
					// BeenChooseCar blocks a second load until a back action clears it.
					if(!BeenChooseCar){

						CameraGameObject.GetComponent<CarDrag>().PlayClickSound();
						IsCanDrag=false;
						IsClickButton=false;
						PointCameraPosx=CameraTrs.position.x;
						// Stored in shared data so BackButtonClick and CarColorTranslate can put
						// the camera back at this car.
						App.MgrData.Pos=CameraTrs.position.x;

						BeenChooseCar=true;
						PlayerPrefs.SetString("CarName",CameraGameObject.name);
						CarScalTween = CameraGameObject.GetComponent<TweenScale> ();
							CarScalTween.PlayForward ();
						App.MgrData.id=CameraGameObject.GetComponent<CarColorTranslate>().id;
						App.MgrLevel.Load("Assemble",1f,LoadType.LoadingCacheStreamFadeInAsync);
						}

						

						
						
						}else if(CameraGameObject.tag == "BackButton"){

				OnBackButtonClick();
						

				}else if(CameraGameObject.tag=="Player"){
					App.MgrAudio.MultPlay("select_driver");
					PlayerPrefs.SetString("PlayerName",CameraGameObject.name);
					StartCoroutine(CameraGameObject.GetComponent<ClickPlayer>().PlayerMove());

				}else if(CameraGameObject.tag == "GoButton"&&!IsClickButton){
				App.MgrAudio.Play("button_press");
					StartCoroutine(NextScene());
					IsClickButton=true;
				}
			
		}
			
	}

	public void OnBackButtonClick(){
		if (!IsClickButton) {
						App.MgrAudio.Play ("button_press");
			IsClickButton=true;
			CameraGameObject.GetComponent<TweenScale> ().enabled = true;
			// The actual back work runs in BackButtonClick once the button's scale tween finishes.
			CameraGameObject.GetComponent<TweenScale> ().AddOnFinished (BackButtonClick);
				}

	}
	public void OnPayClose(){
		if (!IsClickButton) {
			IsClickButton=true;
			BeenChooseCar = false;
			targetPos = PointCameraPosx;
			IsBackChooseCarPos = true;
			BackButton.SetActive(false);
			GetComponent<BoxCollider2D>().enabled=true;
			// Only from x >= 0 does CameraMove take control; on the car strip the camera stays
			// where it is.
			if(CameraTrs.position.x>=0){
				IsChooseCar=false;
				
			}
	}
	}
	void BackButtonClick(){
		BeenChooseCar = false;
		// App.MgrData.Pos is the camera x saved when the car was tapped.
		targetPos = App.MgrData.Pos;
		IsBackChooseCarPos = true;
		SelectedPlayerBack ();
		GetComponent<FingerDownDetector>().enabled =false;
		CameraGameObject.GetComponent<TweenScale> ().enabled = false;
		CameraGameObject.GetComponent<TweenScale> ().ResetToBeginning ();
		GetComponent<BoxCollider2D>().enabled=true;
		BackButton.SetActive(false);
		if(CameraTrs.position.x>=0){
			IsChooseCar=false;
			
		}
	}
	void SelectedPlayerBack(){
		if(SelectedPlayer!=null){
			
			StartCoroutine(SelectedPlayer.GetComponent<ClickPlayer>().PlayerBack());
			SelectedPlayer=null;
		}
			
		
	}
	IEnumerator NextScene(){
		GoButton.GetComponent<TweenScale> ().enabled = true;
		GoButton.GetComponent<TweenScale>().ResetToBeginning();
		GoButton.GetComponent<TweenScale>().PlayForward();
		// Lets the go button's tween play before the scene load starts.
		yield return new WaitForSeconds(0.6f);
		App.MgrLevel.Load("NewSelect",0f,LoadType.LoadingCacheStreamFadeAsync);
	}
	/// <summary>
	/// Same setup as CarComplete after a 1 s delay, except that the camera eases to x = 25 instead
	/// of jumping.
	/// </summary>
	IEnumerator WaitTweenFinsh(){
		yield return new WaitForSeconds (1);
		ShowCarGameObject.GetComponent<CarShow>().ShowCar(PlayerPrefs.GetString("CarName"));
		IsChooseCar = false;
		Smoothing = 30;
		targetPos = 25;
		CameraBackModel=BackMode.normal;
		App.MgrData.HasCompleteCar=false;
	}
	IEnumerator WaitPlayerTweenFinsh(GameObject go){
		yield return new WaitForSeconds(1.2f);
		CarScalTween.enabled=false;
	}
	public void CameraComeBack () {

				if (!IsDrag) {
				 // For example, a release at -21 snaps right to -19, a release at -2 snaps left to
				 // -6, and anything in between stays put.
				 if (CameraTrs.position.x < -19) {
							 CameraBackModel = BackMode.right;
		
				} else if (CameraTrs.position.x > -6) {
							CameraBackModel = BackMode.left;
		
				} else {
							 CameraBackModel =BackMode.normal;
				}
		}
	}
	public void CameraTrsContrll(){
		if (IsChooseCar) {
			if(CameraTrs.position.x>0){
				CameraTrs.position=new Vector3(0,CameraTrs.position.y,CameraTrs.position.z);
			}else if(CameraTrs.position.x<-24){
				CameraTrs.position=new Vector3(-24,CameraTrs.position.y,CameraTrs.position.z);
			}
		}
	}
	void BackScreen(){
		if(IsChooseCar){
			if(CameraBackModel!=BackMode.normal){
			switch (CameraBackModel) {
				case BackMode.right:
						// Moves at 10 units per second; from -2 the trip to -6 takes 0.4 s.
						CameraTrs.position = Vector3.MoveTowards (CameraTrs.position, new Vector3 (-19, CameraTrs.position.y, -10), 10f*Time.deltaTime);
						break;
				case BackMode.left:
						CameraTrs.position = Vector3.MoveTowards (CameraTrs.position, new Vector3 (-6, CameraTrs.position.y, -10),10f*Time.deltaTime);
						break;
							default:
						break;
						}
					}
		}
	}
	void GoButtonShow(){
		// Below x = 23.5 the go button is hidden and its tweens are rewound, so
		// SelectPlayerGoButtonShow replays them from the start.
		if (CameraTrs.position.x < 23.5f) {
				GoButton.SetActive (false);
			GoButton.GetComponent<TweenAlpha>().ResetToBeginning();
			GoButton.GetComponent<TweenScale>().ResetToBeginning();
				GoButton.SetActive (false);
		}
	}

	public void CarComplete(){
		// Jumps straight to the driver area and shows the car named in CarName.
		CameraTrs.position = new Vector3 (25, CameraTrs.position.y, CameraTrs.position.z);
		ShowCarGameObject.GetComponent<CarShow>().ShowCar(PlayerPrefs.GetString("CarName"));
		IsChooseCar = false;
		Smoothing = 30;
		targetPos = 25;
		CameraBackModel=BackMode.normal;
		App.MgrData.HasCompleteCar=false;
		HomeGamObject.SetActive (false);

	}
	void ShowFire(){
		foreach (GameObject go in StartObject.SelectCarGameobjects) {
			// Only the car matching CarName with its complete flag set fires; clearing the flag
			// makes it play once.
			if(App.MgrData._completecar[go.GetComponent<CarColorTranslate>().id]&&go.name==PlayerPrefs.GetString("CarName")){
				go.GetComponent<CarColorTranslate>().OnTweenFinished();
				App.MgrData._completecar[go.GetComponent<CarColorTranslate>().id]=false;
				ShowFore=true;

			}
				}
	}
	public void SelectPlayerGoButtonShow(){
		GoButton.SetActive(true);
		GoButton.GetComponent<TweenAlpha>().PlayForward();
		GoButton.GetComponent<TweenScale>().PlayForward();
	}
}
