/*
 * Coordinates the assembly slots (ShowPoints) and their tips (PointTips), paired by index. Each
 * snap calls tPointColse, which fades the tip for the slot in ShowPointGameObject and counts it.
 * When the count reaches the number of tips, it finds the assembled car by name and runs CarMove.
 * CarMove flashes the car, lifts it along y on the conveyor and then drives it right. Once it is
 * past x 25, it marks the car complete in App.MgrData and loads the Start scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShowSplicePoint : MonoBehaviour
{
    public GameObject FlashPrefabGo;
    private TweenRotation selftween;
    private TweenRotation[] wheelRotations;
    private GameObject IronPicket;
    public float MovePosY;
    public static ShowSplicePoint _instance;
    public GameObject[] ShowPoints;
    public GameObject[] PointTips;
    public Transform Parent;

    /// <summary>
    /// Maps each slot to the tip at the same index; it is filled by CheckPointNUm.
    /// </summary>
    public Dictionary<GameObject, GameObject> PointTipDic = new Dictionary<GameObject, GameObject>();
    public int count;
    private int tipIndex;
    private float timer;
    private float Starttime;
    /// <summary>
    /// The slot most recently snapped into, set by CarCommentDrag.OnTriggerStay2D before the snap
    /// reaches tPointColse.
    /// </summary>
    public GameObject ShowPointGameObject;
    public float speed = 5f;
    void Awake()
    {
        _instance = this;
    }
    // Use this for initialization
    void Start()
    {
        CheckPointNUm();
        selftween = GetComponentInChildren<TweenRotation>();
    }

    public void tPointColse(GameObject go)
    {
        GameObject T = null;
        try
        {
            T.GetComponent<TweenColor>().style = UITweener.Style.Once;
            T.GetComponent<TweenColor>().PlayForward();
            StartCoroutine(DontActive(T));
        }
        catch (System.Exception)
        {
            // Fades and, after 0.6 s, hides the tip whose index matches the slot just filled.
            for (int i = 0; i < ShowPoints.Length; i++)
            {
                if (ShowPoints[i] == ShowPointGameObject)
                {
                    PointTips[i].GetComponent<TweenColor>().style = UITweener.Style.Once;
                    PointTips[i].GetComponent<TweenColor>().PlayForward();
                    StartCoroutine(DontActive(PointTips[i]));
                }
            }
        }

        count++;
        // With 4 tips, the fourth snap starts the drive-off.
        if (count >= PointTips.Length)
        {
            // An empty CarName selects "Racer1(Clone)"; otherwise the name gets "1(Clone)"
            // appended, for example "DoubleCar1(Clone)".
            if (PlayerPrefs.GetString("CarName") == string.Empty)
            {
                Parent = GameObject.Find("Racer1(Clone)").transform;
            }
            else
            {
                Parent = GameObject.Find(PlayerPrefs.GetString("CarName") + "1(Clone)").transform;
            }
            // The car's rotation tweens are gathered before this object is reparented under it.
            // That keeps this object's own TweenRotation out of the list; it is enabled separately
            // through selftween.
            wheelRotations = Parent.GetComponentsInChildren<TweenRotation>();
            transform.parent = Parent;
            StartCoroutine(CarMove());
        }
    }

    IEnumerator CarMove()
    {
        yield return new WaitForSeconds(1.5f);
        App.MgrAudio.Play("truck_done", false, 1, 1);
        GameObject go = Instantiate(FlashPrefabGo, FlashPrefabGo.transform.position, Quaternion.identity) as GameObject;
        go.SetActive(true);
        go.transform.parent = transform;
        Destroy(go, 2);

        yield return new WaitForSeconds(1.5f);
        IronPicket = GameObject.Find("IronPicket");
        IronPicket.GetComponent<TweenPosition>().enabled = true;
        App.MgrAudio.Play("factory_conveyor2", false, 1, 1);
        while (true)
        {
            // Only y moves toward MovePosY, at 0.8666666 units per second; x is kept and z is set
            // to 0.
            Parent.localPosition = Vector3.MoveTowards(Parent.localPosition, new Vector3(Parent.localPosition.x, MovePosY, 0), 0.8666666f * Time.fixedDeltaTime);
            float dis = Vector3.Distance(Parent.localPosition, new Vector3(Parent.localPosition.x, MovePosY, 0));
            if (dis <= 0.02)
            {
                App.MgrAudio.Play("truck_start", false, 1, 1);
                break;
            }
            yield return new WaitForFixedUpdate();
        }
        yield return new WaitForSeconds(0.5f);
        foreach (TweenRotation tw in wheelRotations)
        {
            tw.enabled = true;
        }
        if (selftween != null)
            selftween.enabled = true;
        while (true)
        {

            // The car moves right at speed units per second, which is 5 by default.
            Parent.Translate(Vector3.right * speed * Time.fixedDeltaTime);
            yield return new WaitForFixedUpdate();
            // Completion is judged by the car's local x passing 25, checked after each fixed step.
            if (Parent.transform.localPosition.x > 25)
            {
                // The current car id is recorded as assembled and complete, with its tween
                // flagged, before returning to the Start scene.
                App.MgrData._AssState[App.MgrData.id] = true;
                App.MgrData.HasCompleteCar = true;
                App.MgrData._completecar[App.MgrData.id] = true;
                App.MgrData._showTween[App.MgrData.id] = true;
                App.MgrLevel.Load("Start", 0, LoadType.LoadingCacheStreamFadeAsync);
                break;
            }
        }
    }

    /// <summary>
    /// Rebuilds the slot-to-tip map until it has one entry per slot.
    /// </summary>
    public void CheckPointNUm()
    {
        while (PointTipDic.Count != ShowPoints.Length)
        {
            PointTipDic.Clear();
            for (int i = 0; i < ShowPoints.Length; i++)
            {
                PointTipDic.Add(ShowPoints[i], PointTips[i]);
            }
        }
    }

    /// <summary>
    /// Starts only after 3 s have built up in Starttime. It flashes one tip at a time, moves to the
    /// next every 2 s and skips tips that are already hidden, wrapping the index back to 0.
    /// </summary>
    void TweenShow()
    {
        Starttime += Time.deltaTime;
        if (Starttime < 3)
        {
            return;
        }
        timer += Time.deltaTime;
        PointTips[tipIndex].GetComponent<TweenColor>().enabled = true;
        if (!PointTips[tipIndex].activeSelf)
        {
            tipIndex++;
            if (tipIndex >= PointTips.Length)
            {
                tipIndex = 0;
            }
        }
        if (timer >= 2)
        {
            timer = 0;
            PointTips[tipIndex].GetComponent<TweenColor>().enabled = false;
            tipIndex++;
            if (tipIndex >= PointTips.Length)
            {
                tipIndex = 0;
            }
        }

    }
    /// <summary>
    /// The 0.6 s delay lets the one-shot colour tween play before the tip is hidden.
    /// </summary>
    IEnumerator DontActive(GameObject go)
    {
        yield return new WaitForSeconds(0.6f);
        go.SetActive(false);
    }
}
