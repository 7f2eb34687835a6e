/*
 * Spawns the car prefab in Awake at the position recorded for the PlayerPrefs "CarName". When a
 * Car-tagged collider enters the trigger, it runs a victory sequence. That sequence stops driving,
 * removes the finger detector, zeroes the car's velocity after 0.4 s and plays cheers after
 * another second. It then flags every tween except the current car's and loads the Start level.
 */
using UnityEngine;
using System.Collections;
using System;

public class CarGameStartController : MonoBehaviour {

    private Rigidbody2D CarRigibody;
    public CarPosRecord[] record = new CarPosRecord[10];
    private GameObject NowCar;
    public int Sceneid =0;

    void Awake()
    {
        NowCar = Instantiate(App.MgrData._CarPrefab) as GameObject;
        // Every matching record is applied in order, so the last match wins; with no match, the
        // prefab's own position stays.
        for (int i = 0; i < record.Length; i++)
        {
            if (PlayerPrefs.GetString("CarName")==record[i].Carname)
            {
                NowCar.transform.position = record[i].Carpos;
            }
        }
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Car")
        {
           if (other.GetComponent<Rigidbody2D>()!=null)
            {
                CarRigibody = other.GetComponent<Rigidbody2D>();
            }
           // Each Car-tagged entry starts another Virctory coroutine, so the sequence can run more
           // than once if several car colliders enter.
           StartCoroutine(Virctory());
        }
        
    }

    IEnumerator Virctory()
    {
        CardFigerMove._instance.NowCardSate = CarState.Normal;
        CardFigerMove._instance.NOwCarMoveState = CarMoveState.DrafCar;
        Destroy(NowCar.GetComponentInChildren<FingerDownDetector>());
        yield return new WaitForSeconds(0.4f);
        if (CarRigibody!=null)
        {
            CarRigibody.velocity = Vector2.zero;
        }
        yield return new WaitForSeconds(1);
        App.MgrAudio.Play("cheers",false);
        // This writes indices 0 to 17, so _showTween needs at least 18 entries and the car id must
        // fall in its range.
        for (int i = 0; i < 18; i++)
        {
              App.MgrData._showTween[i] = true;
        }
        App.MgrData._showTween[CardFigerMove._instance.id]=false;
        App.MgrData.IsShowFire = true;
        App.MgrLevel.Load("Start",3);
    }
    public void OnLoadHomeScene()
    {
        App.MgrAudio.Play("button_press",false);
        PlayerPrefs.SetString("NowScene", null);
        App.MgrLevel.Load("Title", 0,  LoadType.LoadingCacheStreamFadeAsync);
    }


}
/// <summary>
/// Serializable so the record array can be edited and saved with the component.
/// </summary>
[System.Serializable]
public class CarPosRecord
{
    public Vector3 Carpos;
    public string Carname;
}
