/*
 * Builds the assembly and level-select scenes in code through Host.Scene and Level.Add, then
 * drives them by sending the messages that input and physics would deliver (OnPress, OnDrag,
 * OnDragEnd, OnTriggerStay2D, OnClick) and advancing time with Host.Frame and Host.Run. The checks
 * cover positions, active flags, sorting orders, tween flags, counts from World.Count, the data in
 * App.MgrData and the loaded level name. xUnit makes a new instance for each test, so the
 * constructor's World.New runs before each one; a test that needs a second fresh world calls
 * World.New again. Assemble and Select keep what they build in fields that the tests read
 * afterwards.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class AssemblyTests
{
    public AssemblyTests() { World.New(); }

    ShowSplicePoint splice;
    GameObject[] slots, tips, tiles;
    GameObject back, list;

    /// <summary>
    /// Sits on the same object as MS_Assemb and counts the OnPayClose messages that object
    /// receives, so a test can see whether one was sent and when.
    /// </summary>
    class PayProbe : MonoBehaviour { public int closes; void OnPayClose() { closes++; } }

    // Assemble scene: conveyor, n slots (tag Part<i>, highlight C<i> with an arrow) at x 2, 3.., their tips, MS_Assemb.
    void Assemble(int n, System.Action build)
    {
        Host.Scene("Assemble", () =>
        {
            Level.Add("Conveyor", null, null, typeof(TweenPosition), typeof(Transfer));
            splice = Level.Add("SplicePoint", null, null, typeof(ShowSplicePoint)).GetComponent<ShowSplicePoint>();
            slots = new GameObject[n]; tips = new GameObject[n];
            for (int i = 0; i < n; i++)
            {
                // The tags come out as Part1, Part2 and so on, and the BoxCollider2D is what
                // Release hands to the part as the object it overlaps.
                slots[i] = Level.Add("Slot", null, "Part" + (i + 1), typeof(BoxCollider2D));
                slots[i].transform.position = new Vector3(2 + i, 0, 0);
                GameObject c = Level.Add("C", slots[i].transform, "C" + (i + 1), typeof(SpriteRenderer), typeof(TweenColor));
                // Five is the resting order: the first test expects it to rise to 90 while the
                // part is pressed and to fall back to 5 on release.
                c.GetComponent<SpriteRenderer>().sortingOrder = 5;
                c.GetComponent<TweenColor>().enabled = false;
                Level.Add("Arrow", c.transform, null, typeof(TweenScale)).SetActive(false);
                tips[i] = Level.Add("Tip", null, null, typeof(SpriteRenderer), typeof(TweenColor));
                tips[i].GetComponent<TweenColor>().enabled = false;
            }
            // These are set after the loop, so ShowSplicePoint gets every slot and tip in slot
            // order.
            splice.ShowPoints = slots;
            splice.PointTips = tips;
            Level.Add("Assemb", null, null, typeof(MS_Assemb));
            // build runs last, after splice and the slot and tip arrays are filled, so it can read
            // and change them (the car test sets splice.FlashPrefabGo and MovePosY).
            build();
        });
    }

    // A part at 0 dragging itself; fire: a spark child.
    static GameObject Part(System.Type type, bool fire)
    {
        // The drag target is the part itself, so an OnDrag of (1, 0) moves it from x 0 to x 1.
        GameObject p = Level.Add("Part", null, null, typeof(SpriteRenderer), typeof(TweenScale), typeof(UIDragObject), type);
        p.GetComponent<TweenScale>().enabled = false;
        p.GetComponent<UIDragObject>().target = p.transform;
        if (fire) Level.Add("Fire", p.transform, null, typeof(FireAniamationControl));
        return p;
    }

    /// <summary>
    /// Sends OnDragEnd first and then OnTriggerStay2D with the slot's collider, so the part is let
    /// go and then told which slot it overlaps.
    /// </summary>
    static void Release(GameObject part, GameObject over)
    {
        part.SendMessage("OnDragEnd");
        part.SendMessage("OnTriggerStay2D", over.GetComponent<Collider2D>());
    }

    [Fact]
    public void PartMovesAfterConveyorAndGlidesIntoItsSlot()
    {
        GameObject part = null, shade = null;
        Assemble(2, () =>
        {
            part = Part(typeof(ShipCarpropeller), true);
            part.GetComponent<ShipCarpropeller>().Shade = shade = Level.Add("Shade", null, null);
        });
        // One frame lets start-up run. The conveyor clip is then expected at pitch 1.5 and the
        // shade hidden.
        Host.Frame();
        Assert.Equal(1.5f, Object.FindObjectsOfType<AudioSource>().Single(s => s.clip.name == "factory_conveyor1").pitch);
        Assert.False(shade.activeSelf);
        UIDragObject drag = part.GetComponent<UIDragObject>();
        GameObject c1 = slots[0].transform.GetChild(0).gameObject, arrow = c1.transform.GetChild(0).gameObject;
        // A press while the conveyor still runs gives no drag movement, but it does light slot 1's
        // highlight (order 90, tween and arrow on) and counts one factory_press.
        part.SendMessage("OnPress", true);
        Assert.Equal(Vector3.zero, drag.dragMovement);
        Assert.Equal(90, c1.GetComponent<SpriteRenderer>().sortingOrder);
        Assert.True(c1.GetComponent<TweenColor>().enabled && arrow.activeSelf);
        Assert.Equal(1, World.Count("factory_press"));
        part.SendMessage("OnPress", false);
        Assert.Equal(5, c1.GetComponent<SpriteRenderer>().sortingOrder);
        Assert.False(c1.GetComponent<TweenColor>().enabled || arrow.activeSelf);
        // After a second the part can be dragged: OnDrag (1, 0) moves it to x 1.
        Host.Run(1);
        part.SendMessage("OnPress", true);
        part.SendMessage("OnDrag", new Vector2(1, 0));
        Assert.Equal(1f, part.transform.position.x, 3);
        // Releasing over its own slot hides the slot and shows the shade. After 1.2 s the part
        // sits at the slot (2, 0, 0), one welding is counted, splice.count is 1, and tip 2 is
        // shown in place of tip 1.
        Release(part, slots[0]);
        Assert.False(slots[0].activeSelf);
        Assert.True(shade.activeSelf);
        Host.Run(1.2f);
        Assert.Equal(slots[0].transform.position, part.transform.position);
        Assert.Equal(1, World.Count("welding"));
        Assert.Equal(1, splice.count);
        Assert.False(tips[0].activeSelf);
        Assert.True(tips[1].activeSelf);
    }

    [Fact]
    public void PartReleasedAwayFromItsSlotSlidesBack()
    {
        GameObject part = null;
        Assemble(2, () => part = Part(typeof(CarCommentDrag), false));
        // After 1.1 s dragging is allowed. The part is then dropped at (1, 1) over slot 2, which
        // is not its own.
        Host.Run(1.1f);
        part.SendMessage("OnPress", true);
        part.SendMessage("OnDrag", new Vector2(1, 1));
        Release(part, slots[1]);
        // Within 0.2 s the part is expected back at the origin with slot 2 still active.
        Host.Run(0.2f);
        Assert.Equal(Vector3.zero, part.transform.position);
        Assert.True(slots[1].activeSelf);
        // The drag now starts from the origin again, so (1, 0) puts the part at x 1 over slot 1.
        // After a second it sits at (2, 0, 0).
        part.SendMessage("OnDrag", new Vector2(1, 0));
        Release(part, slots[0]);
        Host.Run(1);
        Assert.Equal(slots[0].transform.position, part.transform.position);
        // The test expects two factory_press counts and no welding for this part, which was made
        // without a fire child.
        Assert.Equal(2, World.Count("factory_press"));
        Assert.Equal(0, World.Count("welding"));
    }

    [Fact]
    public void FinishedCarFlashesLowersDrivesOffAndLoadsStart()
    {
        // The car name FireCar and id 3 lead to the prefab registered just below. Its wheel tween
        // is set to loop and starts off, so the test can see it switch on when the car drives
        // away.
        PlayerPrefs.SetString("CarName", "FireCar");
        App.MgrData.id = 3;
        Host.Prefab("Prefab/FireCar1", car =>
        {
            TweenRotation wheel = Level.Add("Wheel", car.transform, null, typeof(TweenRotation)).GetComponent<TweenRotation>();
            wheel.style = UITweener.Style.Loop;
            wheel.enabled = false;
        });
        GameObject part = null, picket = null;
        Assemble(1, () =>
        {
            part = Part(typeof(CarCommentDrag), false);
            splice.FlashPrefabGo = Level.Add("Flash", null, null);
            splice.FlashPrefabGo.SetActive(false);
            splice.MovePosY = -1;
            picket = Level.Add("IronPicket", null, null, typeof(TweenPosition));
            picket.GetComponent<TweenPosition>().enabled = false;
        });
        // The frame must run first so that the car clone exists before it is looked up by name.
        Host.Frame();
        Transform car = GameObject.Find("FireCar1(Clone)").transform;
        Release(part, slots[0]);
        // Timeline from the release: by 2.6 s truck_done and a Flash clone appear while the picket
        // tween is still off; by 4.2 s the picket tween is on.
        Host.Run(2.6f);
        Assert.Equal(1, World.Count("truck_done"));
        Assert.NotNull(GameObject.Find("Flash(Clone)"));
        Assert.False(picket.GetComponent<TweenPosition>().enabled);
        Host.Run(1.6f);
        Assert.True(picket.GetComponent<TweenPosition>().enabled);
        // By 5.8 s the car's local y has reached MovePosY (-1), x has moved right, the wheel tween
        // runs, and the completed car is not yet saved.
        Host.Run(1.6f);
        Assert.Equal(-1f, car.localPosition.y, 1);
        Assert.True(car.localPosition.x > 0);
        Assert.True(car.GetComponentInChildren<TweenRotation>().enabled);
        Assert.False(App.MgrData.HasCompleteCar);
        // By 10.8 s Start is loaded, and id 3 is marked in _AssState, _completecar and _showTween,
        // with HasCompleteCar set.
        Host.Run(5);
        Assert.Equal("Start", Application.loadedLevelName);
        MgrData d = App.MgrData;
        Assert.True(d.HasCompleteCar && d._AssState[3] && d._completecar[3] && d._showTween[3]);
    }

    [Fact]
    public void AssemblyAsksForThePurchaseOnlyFromCarFive()
    {
        // Each id gets a fresh world. OnPayClose is expected between 2.9 s and 3.1 s, and only
        // when the id is 5 or more.
        foreach (int id in new[] { 4, 5 })
        {
            World.New();
            App.MgrData.id = id;
            PayProbe probe = null;
            Host.Scene("Assemble", () => probe = Level.Add("Assemb", null, null, typeof(MS_Assemb), typeof(PayProbe)).GetComponent<PayProbe>());
            Host.Run(2.9f);
            Assert.Equal(0, probe.closes);
            Host.Run(0.2f);
            Assert.Equal(id < 5 ? 0 : 1, probe.closes);
        }
        // The Racer1 clone is searched for in the world left by the last pass, the one with id 5.
        Assert.NotNull(GameObject.Find("Racer1(Clone)"));
    }

    // NewSelect scene: the back drags the list; on it two level tiles (the second not free, its lock shown); MS_Select.
    void Select()
    {
        Host.Scene("NewSelect", () =>
        {
            list = Level.Add("List", null, null, typeof(TweenPosition));
            list.GetComponent<TweenPosition>().enabled = false;
            back = Level.Add("Back", null, null, typeof(NewSelectCameraDrag), typeof(UIDragObject));
            back.GetComponent<UIDragObject>().target = list.transform;
            tiles = new GameObject[2];
            for (int i = 0; i < 2; i++)
            {
                // Both tiles are tagged Select and get scene names Car01 and Car02. Only tile 1 is
                // free. Its lock becomes child 0 (shown only on tile 2) and the picture becomes
                // child 1.
                tiles[i] = Level.Add("Tile", list.transform, "Select", typeof(SpriteRenderer), typeof(SelectScene), typeof(SceneIsfree));
                tiles[i].GetComponent<SelectScene>().SceneName = "Car0" + (i + 1);
                tiles[i].GetComponent<SceneIsfree>().IsFree = i == 0;
                (tiles[i].GetComponent<SceneIsfree>().LockTexture = Level.Add("Lock", tiles[i].transform, null, typeof(SpriteRenderer))).SetActive(i == 1);
                Level.Add("Picture", tiles[i].transform, null, typeof(SpriteRenderer));
            }
            Level.Add("Select", null, null, typeof(MS_Select));
        });
    }

    /// <summary>
    /// Colours in the order tile, lock (child 0), picture (child 1), matching the arrays the select
    /// test compares.
    /// </summary>
    static Color[] Colors(GameObject tile)
    {
        return new[] { tile, tile.transform.GetChild(0).gameObject, tile.transform.GetChild(1).gameObject }.Select(g => g.GetComponent<SpriteRenderer>().color).ToArray();
    }

    [Fact]
    public void SelectGreysLockedLevelTilesUntilBought()
    {
        Select();
        // An unbought locked tile is expected as grey tile, white lock, grey picture, with the
        // lock shown.
        Color grey = new Color(0.5f, 0.5f, 0.5f);
        Assert.Equal(new[] { Color.white, Color.white, Color.white }, Colors(tiles[0]));
        Assert.False(tiles[0].transform.GetChild(0).gameObject.activeSelf);
        Assert.Equal(new[] { grey, Color.white, grey }, Colors(tiles[1]));
        Assert.True(tiles[1].transform.GetChild(0).gameObject.activeSelf);
        // A fresh world with billing marked as paid rebuilds the scene, and tile 2 then comes up
        // all white with its lock hidden.
        World.New();
        Store.Billing.SetPaidForTest(true);
        Select();
        Assert.Equal(new[] { Color.white, Color.white, Color.white }, Colors(tiles[1]));
        Assert.False(tiles[1].transform.GetChild(0).gameObject.activeSelf);
    }

    /// <summary>
    /// Returns the x movement that the scripts left in dragMovement for this drag, not the dx asked
    /// for.
    /// </summary>
    float Drag(float dx)
    {
        back.SendMessage("OnDrag", new Vector2(dx, 0));
        return back.GetComponent<UIDragObject>().dragMovement.x;
    }

    [Fact]
    public void LevelListDragsSpringsBackAndATileLoadsItsLevel()
    {
        PlayerPrefs.SetString("CarName", "FireCar");
        Select();
        Host.Frame();
        // A drag of 3 is expected to move only 0.7. Later drags move less (0.1 for a drag of 3)
        // until a drag of 10 moves nothing, leaving the list at x 6.2.
        Assert.Equal(0.7f, Drag(3));
        Drag(3);
        Drag(1);
        Assert.Equal(0.1f, Drag(3));
        Drag(10);
        Assert.Equal(0f, Drag(10));
        Assert.Equal(6.2f, list.transform.position.x, 3);
        // On release the list springs back to x 2.8 within 1.02 s. A drag of -5 followed by
        // release brings it to 0.
        back.SendMessage("OnDragEnd");
        Host.Run(1.02f);
        Assert.Equal(2.8f, list.transform.position.x, 3);
        Drag(-5);
        back.SendMessage("OnDragEnd");
        Host.Run(1.02f);
        Assert.Equal(0f, list.transform.position.x, 3);
        // Clicking tile 1 counts one touch_blinking. After that a drag moves nothing, and a frame
        // later the tile has turned.
        tiles[0].SendMessage("OnClick");
        Assert.Equal(1, World.Count("touch_blinking"));
        Assert.Equal(0f, Drag(3));
        Host.Frame();
        Assert.NotEqual(0f, tiles[0].transform.localEulerAngles.z, 1);
        // A second click, on tile 2, is expected to count nothing more.
        tiles[1].SendMessage("OnClick");
        Assert.Equal(1, World.Count("touch_blinking"));
        // After 1 s _CarPrefab is named FireCar02 but NewSelect is still loaded. Car01 is loaded
        // by 1.6 s.
        Host.Run(1);
        Assert.Equal("FireCar02", App.MgrData._CarPrefab.name);
        Assert.Equal("NewSelect", Application.loadedLevelName);
        Host.Run(0.6f);
        Assert.Equal("Car01", Application.loadedLevelName);
    }
}
