/*
 * Exercises the Title scene and the Start menu. Objects builds the Start scene by hand and wires
 * cars, drivers, buttons and the shown-car row into MS_Start and CameraController. Build and
 * Reload load that scene with a chosen HasCompleteCar flag. When the code under test reloads
 * Start, tests hook Host.LevelLoading to Objects so the fields point at the rebuilt objects. Input
 * arrives through the static Tap helper or as OnDrag messages. Assertions read camera x, sprite
 * colours, PlayerPrefs, MgrData and the loaded level name.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// xUnit creates a new instance for each fact, so every test starts from World.New.
    /// </summary>
    public MenuTests() { World.New(); }

    /// <summary>
    /// Assigned only by Objects, so after a reload these point at whatever the last Objects call
    /// built.
    /// </summary>
    GameObject cam, ctl, home, go, back, car, car2, racer, girl, robot, show;
    MS_Start ms;
    MgrData Data { get { return App.MgrData; } }
    float X { get { return cam.transform.position.x; } }

    // The Start scene: camera with the drag and tap catcher, two cars (Fire not free), three drivers
    // (Robot not free), the seat Point, Home, Go, Back, the shown cars and MS_Start.
    void Objects()
    {
        cam = Level.Add("Main Camera", null, "MainCamera", typeof(Camera), typeof(CameraDrag));
        // x -6 is where the car list's camera springs back to in
        // CarListDragsStayInRangeAndSpringBack.
        cam.transform.position = new Vector3(-6, 0, -10);
        // The camera's child that catches drags and taps for CameraController.
        ctl = Level.Add("CameraTroller", cam.transform, null, typeof(BoxCollider2D), typeof(UIDragObject), typeof(FingerDownDetector), typeof(CameraController));
        Drag(ctl, true);
        // Car ids 0 and 6 are what a car tap writes into MgrData.id. Drivers stand at x 22, 24 and
        // 26 on y -2.
        car = Car("Racer", 0, true);
        car2 = Car("Fire", 6, false);
        racer = Driver("Racerman", 22, true);
        girl = Driver("Girl", 24, true);
        robot = Driver("Robot", 26, false);
        // The seat a chosen driver hops to; x 25 is also the camera's x in the driver view.
        Level.Add("Point", null, null).transform.position = new Vector3(25, 0, 0);
        home = Level.Add("Home", null, null, typeof(HomeShow));
        go = Level.Add("Go", null, "GoButton", typeof(TweenScale), typeof(TweenAlpha));
        back = Level.Add("Back", null, "BackButton", typeof(TweenScale));
        // The tweens start off with 0.2 s durations, so a test can see a tap switch them on.
        foreach (UITweener t in go.GetComponents<UITweener>().Concat(back.GetComponents<UITweener>())) { t.enabled = false; t.duration = 0.2f; }
        go.SetActive(false);
        back.SetActive(false);
        show = Level.Add("ShowCar", null, null, typeof(CarShow));
        // Listed in the same order as SelectCarGameobjects: Racer free and Fire locked.
        GameObject[] shown = { Level.Add("Racer", show.transform, null, typeof(PlayerFree)), Level.Add("Fire", show.transform, null, typeof(PlayerFree)) };
        shown[0].GetComponent<PlayerFree>().isfree = true;
        Lock(shown[1], true);
        show.GetComponent<CarShow>().CarS = shown;
        ms = Level.Add("MS_Start", null, null, typeof(MS_Start)).GetComponent<MS_Start>();
        ms.SelectCarGameobjects = new[] { car, car2 };
        ms.Players = new[] { racer, girl, robot };
        ms.ShowCars = shown;
        CameraController c = ctl.GetComponent<CameraController>();
        c.HomeGamObject = home; c.GoButton = go; c.BackButton = back; c.ShowCarGameObject = show; c.StartObject = ms;
    }

    void Build(bool complete = false)
    {
        // Set before loading, because Start is expected to read the flag and, in
        // BackFromAssemblyShowsTheCarAndFireworksOnce, clear it.
        Data.HasCompleteCar = complete;
        Host.Scene("Start", Objects);
        Host.Frame();
    }

    void Drag(GameObject o, bool on)
    {
        UIDragObject d = o.GetComponent<UIDragObject>();
        // Only x of the drag reaches the camera, reversed by the -1.
        d.target = cam.transform;
        d.dragMovement = new Vector3(-1, 0, 0);
        d.enabled = on;
    }

    // A lock as the scene holds it: shown on what is not free, and not white.
    GameObject Lock(GameObject o, bool shown)
    {
        GameObject l = Level.Add("Lock", o.transform, null, typeof(SpriteRenderer));
        // Dark grey; StartLocksNonFreeCarsAndDriversUntilBought expects Start to bring a shown
        // lock's red up to 1.
        l.GetComponent<SpriteRenderer>().color = new Color(0.2f, 0.2f, 0.2f);
        l.SetActive(shown);
        return l;
    }

    GameObject Car(string n, int id, bool free)
    {
        GameObject c = Level.Add(n, null, "Car", typeof(BoxCollider2D), typeof(SpriteRenderer), typeof(UIDragObject), typeof(CarDrag), typeof(TweenScale), typeof(CarColorTranslate));
        Drag(c, false);
        CarDrag d = c.GetComponent<CarDrag>();
        // The horn sound is the car name plus _horn, counted after a tap.
        d.IsFree = free; d.SoundName = n + "_horn"; d.Lock = Lock(c, !free);
        c.GetComponent<TweenScale>().enabled = false;
        c.GetComponent<CarColorTranslate>().id = id;
        return c;
    }

    GameObject Driver(string n, float x, bool free)
    {
        GameObject p = Level.Add(n, null, "Player", typeof(BoxCollider2D), typeof(ClickPlayer), typeof(PlayerFree), typeof(TweenScale));
        ClickPlayer c = p.GetComponent<ClickPlayer>();
        c.HeadSprite = Level.Add("Head", p.transform, null, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
        c.BodySprite = Level.Add("Body", p.transform, null, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
        // A locked driver's HeadSprite red is expected at 0.5, a free one at 1.
        p.GetComponent<PlayerFree>().isfree = free;
        Lock(p, !free);
        p.GetComponent<TweenScale>().enabled = false;
        p.GetComponent<TweenScale>().duration = 0.2f;
        p.transform.position = new Vector3(x, -2, 0);
        return p;
    }

    // A finger tap over o (null: nothing under it), and the 0.1 s CameraController waits.
    static void Tap(GameObject o)
    {
        UICamera.currentObject = o;
        TouchScreen.Press(0, new Vector2(640, 360));
        TouchScreen.Release(0);
        Host.Run(0.1f);
    }

    static float R(GameObject o) { return o.GetComponent<SpriteRenderer>().color.r; }
    static float Px(GameObject o) { return o.transform.position.x; }
    /// <summary>
    /// Counts every played sound whose name begins with fireworks_.
    /// </summary>
    static int Fireworks() { return World.Sounds().Count(s => s.StartsWith("fireworks_")); }

    void Reload(bool complete)
    {
        // Same flag handling as Build, but reloads Start through LoadLevel and runs two frames.
        Data.HasCompleteCar = complete;
        Application.LoadLevel("Start");
        Host.Frame();
        Host.Frame();
    }

    [Fact]
    public void TitleIconShakesSoundsAndLoadsStartOnce()
    {
        // Title is expected to clear IsShowFire and to start looping index_loop_testdrive on
        // MgrData.
        Data.IsShowFire = true;
        GameObject icon = null;
        Host.Scene("Title", () =>
        {
            icon = Level.Add("Icon", null, null, typeof(HomeIConClick));
            Level.Add("Road", null, null, typeof(AnimationFirst));
        });
        Host.LevelLoading += n => Objects();
        Host.Frame();
        Assert.False(Data.IsShowFire);
        Assert.Contains(App.MgrData.GetComponents<AudioSource>(), s => s.clip.name == "index_loop_testdrive" && s.loop);
        // The first OnClick tilts the icon; the second, before the load, adds no
        // index_truck_press, and Start loads between 0.7 s and 0.9 s.
        icon.SendMessage("OnClick");
        Host.Frame();
        Assert.NotEqual(0f, icon.transform.localEulerAngles.z, 1);
        icon.SendMessage("OnClick");
        Host.Run(0.7f);
        Assert.Equal("Title", Application.loadedLevelName);
        Host.Run(0.2f);
        Assert.Equal("Start", Application.loadedLevelName);
        Assert.Equal(1, World.Count("index_truck_press"));
        Host.Frame();
        // With the camera at -6, HomeShow leaves Home shown; with it at x 20, Home is hidden.
        Assert.True(home.activeSelf);
        // HomeShow with the camera starting at x 20.
        World.New();
        Host.Scene("Start", () =>
        {
            Level.Add("Main Camera", null, "MainCamera", typeof(Camera)).transform.position = new Vector3(20, 0, -10);
            home = Level.Add("Home", null, null, typeof(HomeShow));
        });
        Host.Frame();
        Assert.False(home.activeSelf);
    }

    [Fact]
    public void CarListDragsStayInRangeAndSpringBack()
    {
        Build();
        DragGesture g = new DragGesture { DeltaMove = new Vector2(100, 0) };
        // Each 100 gesture moves the camera left, from -6 to -7 and then to -10; a -40 drag on the
        // catcher brings it to 0.
        cam.SendMessage("OnDrag", g);
        Assert.Equal(-7, X, 3);
        cam.SendMessage("OnDrag", g);
        Assert.Equal(-10, X, 3);
        ctl.SendMessage("OnDrag", new Vector2(-40, 0));
        Assert.Equal(0, X, 3);
        // After release the camera springs back: -3 at 0.3 s and -6 at 0.7 s.
        ctl.SendMessage("OnDragEnd");
        Host.Run(0.3f);
        Assert.Equal(-3, X, 2);
        Host.Run(0.4f);
        Assert.Equal(-6, X, 3);
        // Two car drags of 40 take the camera to -24, and it springs back to -21 and then -19.
        car.SendMessage("OnDrag", new Vector2(40, 0));
        car.SendMessage("OnDrag", new Vector2(40, 0));
        Assert.Equal(-24, X, 3);
        car.SendMessage("OnDragEnd");
        Host.Run(0.3f);
        Assert.Equal(-21, X, 2);
        Host.Run(0.3f);
        Assert.Equal(-19, X, 3);
        car.SendMessage("OnDrag", new Vector2(-1, 0));
        car.SendMessage("OnDrag", new Vector2(-1, 0));
        Assert.Equal(-18, X, 3);
    }

    [Fact]
    public void CarTapPicksTheCarAndLoadsAssemble()
    {
        Build();
        // Tapping Fire plays its horn, stores CarName, id 6 and Pos -6 (the camera x), and starts
        // its scale tween.
        Tap(car2);
        Assert.Equal(1, World.Count("Fire_horn"));
        Assert.Equal("Fire", PlayerPrefs.GetString("CarName"));
        Assert.Equal(6, Data.id);
        Assert.Equal(-6, Data.Pos);
        Assert.True(car2.GetComponent<TweenScale>().enabled);
        // Once a car is chosen, camera drags no longer move it.
        cam.SendMessage("OnDrag", new DragGesture { DeltaMove = new Vector2(100, 0) });
        Assert.Equal(-6, X);
        // Assemble loads 1.0 s after the tap.
        Host.Run(0.98f);
        Assert.Equal("Start", Application.loadedLevelName);
        Host.Run(0.02f);
        Assert.Equal("Assemble", Application.loadedLevelName);
    }

    [Fact]
    public void EmptyTapAndSecondCarTapDoNothing()
    {
        Build();
        // Tapping nothing stores no car.
        Tap(null);
        Assert.Equal("", PlayerPrefs.GetString("CarName"));
        // After Racer is picked, a tap on Fire plays nothing and changes nothing; id stays 0.
        Tap(car);
        Tap(car2);
        Assert.Equal(0, World.Count("Fire_horn"));
        Assert.Equal(1, World.Count("Racer_horn"));
        Assert.Equal("Racer", PlayerPrefs.GetString("CarName"));
        Assert.False(car2.GetComponent<TweenScale>().enabled);
        Assert.Equal(0, Data.id);
    }

    [Fact]
    public void BackFromAssemblyShowsTheCarAndFireworksOnce()
    {
        Host.LevelLoading += n => Objects();
        Data.Pos = -12;
        // Marks index 6, the id given to Fire, and asks for fireworks.
        Data._AssState[6] = true;
        Data.IsShowFire = true;
        PlayerPrefs.SetString("CarName", "Fire");
        Build(true);
        // A completed car opens on the driver view at 25 with only Fire shown, Home hidden,
        // HasCompleteCar cleared and one fireworks burst.
        Assert.Equal(25, X);
        Assert.False(show.transform.Find("Racer").gameObject.activeSelf);
        Assert.True(show.transform.Find("Fire").gameObject.activeSelf);
        Assert.False(home.activeSelf);
        Assert.False(Data.HasCompleteCar);
        Assert.Equal(1, Fireworks());
        Assert.NotNull(GameObject.Find("CarCompletePar(Clone)"));
        Assert.Equal(0.4f, R(car));
        Data.IsShowFire = true;
        // Reloading without completion returns the camera to Pos -12 and clears CarName. Fireworks
        // stay at one even though IsShowFire was set again.
        Reload(false);
        Assert.Equal(-12, X);
        Assert.Equal("", PlayerPrefs.GetString("CarName"));
        Assert.Equal(1f, R(car2));
        Assert.Equal(0.4f, R(car));
        Assert.Equal(1, Fireworks());
    }

    [Fact]
    public void TappedDriverHopsToTheSeatAndThePreviousOneBack()
    {
        PlayerPrefs.SetString("CarName", "Racer");
        Build(true);
        // The driver hops to the seat within 1.3 s, and Go appears only after the hop.
        Tap(racer);
        Assert.Equal(1, World.Count("select_driver"));
        Assert.Equal("Racerman", PlayerPrefs.GetString("PlayerName"));
        Assert.False(go.activeSelf);
        Host.Run(1.3f);
        Assert.Equal(new Vector3(25, 0, 0), racer.transform.position);
        Assert.True(go.activeSelf);
        // Picking Girl sends Racerman back to his start at (22, -2, 0).
        Tap(girl);
        Host.Run(2.3f);
        Assert.Equal(new Vector3(25, 0, 0), girl.transform.position);
        Assert.Equal(new Vector3(22, -2, 0), racer.transform.position);
        Assert.Equal("Girl", PlayerPrefs.GetString("PlayerName"));
    }

    [Fact]
    public void LockedDriverUnpaidStaysAndThePromptCloseSendsTheCameraBack()
    {
        PlayerPrefs.SetString("CarName", "Racer");
        Build(true);
        Assert.True(back.activeSelf);
        // The unpaid Robot stays at 26. Go and Back hide, the camera moves to 0 and Home shows.
        Tap(robot);
        Host.Run(1.5f);
        Assert.Equal(26, Px(robot));
        Assert.False(go.activeSelf);
        Assert.False(back.activeSelf);
        Assert.Equal(0, X);
        Assert.True(home.activeSelf);
    }

    [Fact]
    public void GoLoadsNewSelectAndBackReturnsToTheList()
    {
        Host.LevelLoading += n => Objects();
        PlayerPrefs.SetString("CarName", "Racer");
        Data.Pos = -12;
        Build(true);
        Tap(racer);
        Host.Run(1.3f);
        // Back plays button_press and tweens. The camera stays at 25 at first, then returns to Pos
        // -12 with Racerman back at 22.
        Tap(back);
        Assert.Equal(1, World.Count("button_press"));
        Assert.True(back.GetComponent<TweenScale>().enabled);
        Assert.Equal(25, X);
        Host.Run(1.6f);
        Assert.Equal(-12, X);
        Assert.Equal(22, Px(racer));
        Assert.True(home.activeSelf);
        Reload(true);
        Tap(racer);
        Host.Run(1.3f);
        // Go plays the second button_press, and NewSelect loads 0.6 s after the tap.
        Tap(go);
        Assert.Equal(2, World.Count("button_press"));
        Assert.True(go.GetComponent<TweenScale>().enabled);
        Host.Run(0.58f);
        Assert.Equal("Start", Application.loadedLevelName);
        Host.Run(0.02f);
        Assert.Equal("NewSelect", Application.loadedLevelName);
    }

    [Fact]
    public void StartLocksNonFreeCarsAndDriversUntilBought()
    {
        Host.LevelLoading += n => Objects();
        PlayerPrefs.SetString("CarName", "Racer");
        Build(true);
        // Locks on non-free items are shown with red 1, and Robot's head is dimmed to 0.5.
        GameObject carLock = car2.transform.Find("Lock").gameObject, robotLock = robot.transform.Find("Lock").gameObject;
        Assert.False(car.transform.Find("Lock").gameObject.activeSelf);
        Assert.True(carLock.activeSelf);
        Assert.Equal(1f, R(carLock));
        Assert.True(robotLock.activeSelf);
        Assert.Equal(1f, R(robotLock));
        Assert.Equal(0.5f, robot.GetComponent<ClickPlayer>().HeadSprite.color.r);
        Assert.Equal(1f, racer.GetComponent<ClickPlayer>().HeadSprite.color.r);
        // Once paid, the reloaded scene hides both locks, restores Robot's head to 1, and lets
        // Robot take the seat.
        Store.Billing.SetPaidForTest(true);
        Data.HasCompleteCar = true;
        Application.LoadLevel("Start");
        Host.Frame();
        carLock = car2.transform.Find("Lock").gameObject;
        robotLock = robot.transform.Find("Lock").gameObject;
        Assert.False(carLock.activeSelf);
        Assert.Equal(0.4f, R(car2));
        Assert.False(robotLock.activeSelf);
        Assert.Equal(1f, robot.GetComponent<ClickPlayer>().HeadSprite.color.r);
        Tap(robot);
        Host.Run(1.3f);
        Assert.Equal(25, Px(robot));
    }
}
