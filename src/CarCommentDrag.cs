/*
 * Handles one draggable car part in the assembly screen. Pressing it highlights the matching slots
 * and scales the part up. Releasing it either slides it back to its start or, if it overlaps a
 * slot tagged otherTags, snaps it there for good. A snap hides the slot, shows welding effects and
 * reports to ShowSplicePoint. The static SnapCount is shared by every part and limits how many
 * snaps get reported. Transfer gates whether the part can move at all.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.EventSystems;

public class CarCommentDrag : MonoBehaviour
{
    /// <summary>
    /// The part's own sorting order, read in Awake and restored after a slide-back or a snap.
    /// </summary>
    private int RenderIndex = 30;
    public string otherTags = "Part1";
    public int smooth = 10;
    private bool CanPress = true;
    private bool IsCanBeBackPos = true;
    private Vector3 StartPos = Vector3.zero;
    private Vector3 TargetPos = Vector3.zero;
    private bool CanDrag = true;
    private FireAniamationControl[] fire;
    private bool IsRelease;
    private TweenScale tweenscal;
    public GameObject po;
    public List<GameObject> ShowPoints = new List<GameObject>();
    private int[] StartOrder;
    private bool IsPoint;
    /// <summary>
    /// Shared by all parts and reset to 1 in every instance's Awake. PosBeZero adds one after each
    /// reported snap.
    /// </summary>
    public static int SnapCount = 1;
    // Use this for initialization
    public void Awake()
    {
        SnapCount = 1;
        RenderIndex = GetComponent<SpriteRenderer>().sortingOrder;
        StartPos = transform.localPosition;
        tweenscal = GetComponent<TweenScale>();
        tweenscal.duration = 0.25f;

        fire = GetComponentsInChildren<FireAniamationControl>();
        for (int i = 0; i < fire.Length; i++)
        {
            fire[i].gameObject.SetActive(false);
        }
    }

    public void OnDrag()
    {
        if (!CanDrag)
        {
            return;
        }
        // Order 100 draws the dragged part above the slot highlights, which are set to 90 in
        // OnPress.
        GetComponent<SpriteRenderer>().sortingOrder = 100;
        // Stopping by name works because OnDragEnd starts PosBeBack by the same string.
        StopCoroutine("PosBeBack");
    }

    public void OnDragEnd()
    {
        IsRelease = true;
        if (IsCanBeBackPos)
        {
            StartCoroutine("PosBeBack");
        }
    }

    public void OnTriggerStay2D(Collider2D other)
    {
        // IsRelease is set on drag end and cleared by PosBeBack after 0.1 s. A snap therefore
        // needs the part to still overlap a slot in that short window after release.
        if (IsRelease && other.tag == otherTags)
        {
            ShowSplicePoint._instance.ShowPointGameObject = other.gameObject;
            tweenscal.duration = 0.25f;
            // For these three cars, the scale tween starts from the slot's own scale instead of 1.
            if (PlayerPrefs.GetString("CarName") == "GreenDiggerCar" || PlayerPrefs.GetString("CarName") == "DoubleCar" || PlayerPrefs.GetString("CarName") == "RubbishCar")
            {
                tweenscal.from = other.transform.localScale;
            }
            else
            {
                tweenscal.from = Vector3.one;
            }

            // This is the world position, so PosBeZero moves transform.position rather than the
            // local position.
            TargetPos = other.transform.position;
            StopCoroutine("PosBeBack");
            // Blocks the slide-back that OnDragEnd would otherwise start, and a second snap on the
            // way, so the part stays at the slot.
            IsCanBeBackPos = false;
            IsRelease = false;

            // Turning off UIDragObject and then setting CanPress and CanDrag in PosBeZero keeps a
            // snapped part from being moved again.
            GetComponent<UIDragObject>().enabled = false;

            StartCoroutine(PosBeZero());
            // The slot is kept in po, so it can be handed to tPointColse after the slot is hidden.
            po = other.gameObject;
            other.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Fills ShowPoints only on the first press (the IsPoint latch). Part1, Part2 and Part3 map to
    /// the objects tagged C1, C2 and C3, and Wheel collects every Cwheel object. Any other tag
    /// leaves the list empty. StartOrder keeps each highlight's sorting order at the same index, so
    /// the release branch can restore it.
    /// </summary>
    private void CarPintShow()
    {
        if (IsPoint)
        {
            return;
        }

        if (otherTags == "Part1")
        {
            ShowPoints.Add(GameObject.FindGameObjectWithTag("C1"));
        }
        if (otherTags == "Part2")
        {
            ShowPoints.Add(GameObject.FindGameObjectWithTag("C2"));
        }
        if (otherTags == "Part3")
        {
            ShowPoints.Add(GameObject.FindGameObjectWithTag("C3"));
        }

        if (otherTags == "Wheel")
        {
            var wheels = GameObject.FindGameObjectsWithTag("Cwheel");

            for (int i = 0; i < wheels.Length; i++)
            {
                ShowPoints.Add(wheels[i]);
            }
        }
        StartOrder = new int[ShowPoints.Count];

        for (int i = 0; i < ShowPoints.Count; i++)
        {
            StartOrder[i] = ShowPoints[i].GetComponent<SpriteRenderer>().sortingOrder;
        }
        IsPoint = true;
    }

    public void OnPress(bool press)
    {
        if (CanPress)
        {
            // Until Transfer's conveyor tween has finished, dragMovement is zero, so the part
            // cannot move even though presses are still handled.
            if (Transfer._instance.IsPlayOver)
            {
                GetComponent<UIDragObject>().dragMovement = new Vector3(1, 1, 0);
            }
            else
            {
                GetComponent<UIDragObject>().dragMovement = Vector3.zero;
            }

            if (press)
            {
                CarPintShow();
                for (int i = 0; i < ShowPoints.Count; i++)
                {
                    ShowPoints[i].GetComponent<SpriteRenderer>().sortingOrder = 90;
                }
                foreach (GameObject point in ShowPoints)
                {
                    point.GetComponent<TweenColor>().PlayForward();
                    for (int i = 0; i < point.transform.childCount; i++)
                    {
                        point.transform.GetChild(i).gameObject.SetActive(true);
                        if (point.transform.GetChild(i).GetComponent<TweenScale>() != null)
                        {
                            // Each highlight child that has a TweenScale pulses up to 1.5.
                            point.transform.GetChild(i).GetComponent<TweenScale>().to = new Vector3(1.5f, 1.5f, 0);
                        }
                    }
                }
                App.MgrAudio.MultPlay("factory_press", 1, 1);
                tweenscal.PlayForward();
            }
            else
            {
                // Release puts every highlight back to opaque white, stops its colour tween, hides
                // its children and restores the sorting orders from StartOrder.
                foreach (GameObject point in ShowPoints)
                {
                    point.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                    point.GetComponent<TweenColor>().enabled = false;
                    for (int i = 0; i < point.transform.childCount; i++)
                    {
                        point.transform.GetChild(i).gameObject.SetActive(false);
                    }
                    for (int i = 0; i < ShowPoints.Count; i++)
                    {
                        ShowPoints[i].GetComponent<SpriteRenderer>().sortingOrder = StartOrder[i];
                    }
                }
                tweenscal.PlayReverse();
            }
        }
    }
    /// <summary>
    /// After a 0.1 s grace period for a snap, the part moves back at smooth × 4 units per second,
    /// which is 40 with the default of 10. It snaps to its own order within 0.05.
    /// </summary>
    public IEnumerator PosBeBack()
    {
        yield return new WaitForSeconds(0.1f);
        IsRelease = false;
        while (true)
        {
            transform.localPosition = Vector3.MoveTowards(transform.localPosition, StartPos, smooth * 4 * Time.deltaTime);
            float distance = Vector2.Distance(transform.localPosition, StartPos);
            if (distance < 0.05f)
            {
                GetComponent<SpriteRenderer>().sortingOrder = RenderIndex;
                break;
            }
            yield return new WaitForFixedUpdate();
        }
    }

    /// <summary>
    /// Locks the part, then moves it at smooth / 4 units per second, which is 2.5 with the default
    /// of 10. The 0.008 threshold is crossed before or together with 0.005, so the sound and
    /// effects fire once (isfire) before the loop ends.
    /// </summary>
    public IEnumerator PosBeZero()
    {
        CanPress = false;
        CanDrag = false;
        bool isfire = true;
        while (true)
        {
            transform.position = Vector3.MoveTowards(transform.position, TargetPos, smooth / 4f * Time.deltaTime);
            float distance = Vector2.Distance(transform.position, TargetPos);
            if (distance < 0.008f && isfire)
            {
                // A part that has welding effects plays the welding sound; one without plays the
                // press sound.
                if (fire.Length > 0)
                {
                    App.MgrAudio.MultPlay("welding", 1, 1);
                }
                else
                {
                    App.MgrAudio.MultPlay("factory_press", 1, 1);
                }
                GetComponent<SpriteRenderer>().sortingOrder = RenderIndex;
                SetFireActive(fire);
                isfire = false;
            }
            if (distance < 0.005f)
            {
                // With 3 slots, the first three snaps call tPointColse and SnapCount reaches 4, so
                // any later snap is not reported.
                if (SnapCount <= ShowSplicePoint._instance.ShowPoints.Length)
                {
                    ShowSplicePoint._instance.tPointColse(po);
                    SnapCount++;
                }
                break;
            }
            yield return new WaitForFixedUpdate();
        }
    }

    public void SetFireActive(FireAniamationControl[] fire)
    {
        foreach (FireAniamationControl f in fire)
        {
            f.gameObject.SetActive(true);
        }
    }
}
