/*
 * Exercises the driving scene through xUnit facts. Each test loads a level with Level.Drive, moves
 * time forward with Host.Frame or Host.Run, and steers with simulated touches. It then checks car
 * state, wheel physics, sounds, cameras and the loaded scene. Begin must run before the instance
 * helpers because it fills the car and ground fields they read. Run calls Level.Ground before
 * every frame so the car keeps ground contact; the Host.Run calls in the tests do no such
 * grounding. A press at x 960 drives right, one at x 320 drives left, and both together brake.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class DrivingTests
{
    /// <summary>
    /// xUnit creates a new instance for each fact, so World.New runs before every test.
    /// </summary>
    public DrivingTests() { World.New(); }

    /// <summary>
    /// Filled by Begin, or set directly by a test that loads the level itself; Run and Wheel read
    /// it.
    /// </summary>
    CardFigerMove car;
    /// <summary>
    /// The collider Begin adds; Run hands it to Level.Ground on every step.
    /// </summary>
    Collider2D ground;

    // A driving level with its car started and resting (Idel) on the ground.
    void Begin(int sceneId = 1, bool free = true)
    {
        // Set before Level.Drive loads the level; the start test shows CarName Racer giving a
        // Racer02(Clone) body.
        PlayerPrefs.SetString("CarName", "Racer");
        App.MgrData.id = 3;
        // free false gives the trial level, which TrialLevelLosesControlAfter3sAndIgnoresFingers
        // expects to take control away after about 3 s.
        Level.Drive("Level1", sceneId, free);
        Host.Frame();
        // Read only after a frame has run, so the level's start code has had its turn.
        car = CardFigerMove._instance;
        ground = Level.Add("Ground", null, "Ground", typeof(BoxCollider2D)).GetComponent<Collider2D>();
        // The object under the finger is the ground, not a button; the tap test swaps this for
        // Home or the car's ToughCollider to change what a press means.
        UICamera.currentObject = ground.gameObject;
        Level.Ground(car, ground);
        Host.Frame();
    }

    /// <summary>
    /// Runs Math.Round(s / 0.02) frames and grounds the car before each one: Run(0.5f) gives 25
    /// frames and Run(2.8f) gives 140.
    /// </summary>
    void Run(float s) { for (int i = 0; i < System.Math.Round(s / 0.02); i++) { Level.Ground(car, ground); Host.Frame(); } }
    static void Press(int i, float x) { TouchScreen.Press(i, new Vector2(x, 360)); }
    /// <summary>
    /// Press and release happen before any frame runs between them.
    /// </summary>
    static void Tap() { Press(0, 640); TouchScreen.Release(0); }
    /// <summary>
    /// Takes the last matching source, so a clip played more than once yields the newest.
    /// Enumerable.Last throws if nothing matches.
    /// </summary>
    static AudioSource Src(string n) { return Object.FindObjectsOfType<AudioSource>().Last(s => s.clip.name == n); }
    /// <summary>
    /// Precision 3 rounds both values to three decimals before comparing.
    /// </summary>
    static void At(Transform t, float x, float y) { Assert.Equal(x, t.position.x, 3); Assert.Equal(y, t.position.y, 3); }
    Rigidbody2D Wheel(int i) { return car.wheels[i].GetComponent<Rigidbody2D>(); }
    /// <summary>
    /// Calls the message straight on each object, bypassing physics; an object listed twice
    /// receives it twice.
    /// </summary>
    void Hit(string msg, object arg, params GameObject[] to) { foreach (GameObject g in to) g.SendMessage(msg, arg); }

    [Fact]
    public void LevelStartPlacesCarDressesDriverAndCamerasFollow()
    {
        PlayerPrefs.SetString("CarName", "Racer");
        PlayerPrefs.SetString("PlayerName", "Ninja");
        // Starting Alpha at 1 lets the test see the level fade it to 0.
        FadeScene.Alpha = 1;
        Level.Drive("Level1", 1, true);
        Transform body = GameObject.Find("CarBody").transform;
        CamereaTest cam = CamereaTest._instance;
        // The main camera's left limit; at body x -300 the camera is expected to stop at x 0.
        cam.leftPos = 0;
        FollowTarget2 f2 = null;
        FollwerTarget fw = null;
        Host.Build(() =>
        {
            f2 = Level.Add("Cam2", null, null, typeof(FollowTarget2)).GetComponent<FollowTarget2>();
            f2.transform.position = new Vector3(1, 3, -10);
            f2.Targets = body;
            fw = Level.Add("Cam3", null, null, typeof(FollwerTarget)).GetComponent<FollwerTarget>();
            fw.transform.position = new Vector3(-1, 0, -10);
            fw.Targets = body;
            // Clamps this follower: at body x -300 it sits at x -5.
            fw.LeftBorder = -5;
        });
        Host.Frame();
        car = CardFigerMove._instance;
        Assert.Equal("Racer02(Clone)", body.parent.name);
        At(body, 0, 1);
        // PlayerName Ninja selects the Ninja body, head and arm sprites, in that child order.
        Assert.Equal(new[] { "NinjaBody", "NinjaHead", "NinjaArm" }, car.Player.GetComponentsInChildren<SpriteRenderer>().Select(r => r.sprite.name));
        Assert.Equal(0, FadeScene.Alpha);
        Assert.Equal(3, World.Count("loop7_test-drive_loop"));
        // Scene 1 keeps no FloatingObject parts; scene 2 keeps two.
        Assert.Empty(body.GetComponentsInChildren<FloatingObject>());

        // With the body at (10, 30), the main camera sits 3 right and 1 up at (13, 31).
        // FollwerTarget keeps its start offset of (-1, -1) from the body's (0, 1) and lands at (9,
        // 29). FollowTarget2 keeps its x offset of 1, and its y is expected at 15.2.
        body.position = new Vector3(10, 30, 0);
        Host.Frame();
        At(cam.transform, 13, 31);
        At(f2.transform, 11, 15.2f);
        At(fw.transform, 9, 29);
        // LimitHight keeps x at 13 but caps y, here at 15.2.
        cam.cameraType = CamreaType.LimitHight;
        Host.Frame();
        At(cam.transform, 13, 15.2f);
        // A CameraViewControl trigger with Hight 8 lowers that cap to 8 once the body enters it.
        GameObject view = Level.Add("View", null, null, typeof(BoxCollider2D), typeof(CameraViewControl));
        view.GetComponent<CameraViewControl>().Hight = 8;
        view.SendMessage("OnTriggerEnter2D", body.GetComponent<Collider2D>());
        Host.Frame();
        At(cam.transform, 13, 8);

        // Far left: the main camera stops at leftPos 0 with y 2 (body y 1 plus 1), FollowTarget2
        // reaches -192, and FollwerTarget stops at its LeftBorder -5 with y 0.
        body.position = new Vector3(-300, 1, 0);
        Host.Frame();
        At(cam.transform, 0, 2);
        At(f2.transform, -192, 3);
        At(fw.transform, -5, 0);
        // Each camera is enabled alone in turn. Clearing IsCameraBorder before the frame shows
        // that the active camera sets it while the body is past its limit. At x 10 the flag must
        // clear. The last line puts the body back past the border for the next pass.
        MonoBehaviour[] cams = { cam, f2, fw };
        foreach (MonoBehaviour c in cams)
        {
            foreach (MonoBehaviour o in cams) o.enabled = o == c;
            car.IsCameraBorder = false;
            Host.Frame();
            Assert.True(car.IsCameraBorder);
            body.position = new Vector3(10, 1, 0);
            Host.Frame();
            Assert.False(car.IsCameraBorder);
            body.position = new Vector3(-300, 1, 0);
        }
    }

    [Fact]
    public void Scene2KeepsFloatingPartsAndDriverDefaultsToRacerman()
    {
        Begin(2);
        Assert.Equal(2, car.GetComponentsInChildren<FloatingObject>().Length);
        // No PlayerName was set, so the driver defaults to the RacerMan sprites.
        Assert.Equal(new[] { "RacerManBody", "RacerManHead", "RacerManArm" }, car.Player.GetComponentsInChildren<SpriteRenderer>().Select(r => r.sprite.name));
    }

    [Fact]
    public void RightDrivesCoastsToIdelThenLeftTurnsWheelsBack()
    {
        Begin();
        AudioSource engine = Src("engine_loop");
        Press(0, 960);
        Host.Run(0.04f);
        Assert.Equal(CarMoveState.RightMove, car.NOwCarMoveState);
        // Negative angular velocity on both wheels marks a right drive; LeftMove later shows
        // positive.
        Assert.True(Wheel(0).angularVelocity < 0 && Wheel(1).angularVelocity < 0);
        Run(0.5f);
        Assert.True(engine.volume > 0.9f);
        // 30 is the same cap that SpeedCapsAndLandingHitOnlyAfterLeavingGroundZone sees on the
        // body's x velocity.
        Assert.Equal(30, car.CarSpeed, 3);
        Assert.True(car.transform.position.x > 5);

        // On release the car coasts in NormalMove, with wheel angular drag at 40 and engine volume
        // at 0.5.
        TouchScreen.Release(0);
        Host.Run(0.2f);
        Assert.Equal(CarMoveState.NormalMove, car.NOwCarMoveState);
        Assert.Equal(40, Wheel(0).angularDrag);
        Assert.Equal(0.5f, engine.volume);
        Assert.True(car.Right);
        // Slowing the body to 0.5 on x lets the next frame drop to Idel and clear Right.
        car.CarBodyRigibody[0].velocity = new Vector2(0.5f, 0);
        Host.Frame();
        Assert.Equal(CarMoveState.Idel, car.NOwCarMoveState);
        Assert.False(car.Right);

        Press(0, 320);
        Host.Run(0.1f);
        Assert.Equal(CarMoveState.LeftMove, car.NOwCarMoveState);
        Assert.True(Wheel(0).angularVelocity > 0 && Wheel(1).angularVelocity > 0);
    }

    [Fact]
    public void BothHalvesBrakeWithSoundAndSmokeThenLockWheels()
    {
        Begin();
        Press(0, 960);
        Run(0.3f);
        // A second finger on the left while driving right gives DrafCar, with brake sound and both
        // smoke particles.
        Press(1, 320);
        Host.Run(0.04f);
        Assert.Equal(CarMoveState.DrafCar, car.NOwCarMoveState);
        Assert.True(Src("car_brake").isPlaying);
        Assert.True(car.DragCarParticBehind.gameObject.activeSelf && car.DragCarParticleBefore.gameObject.activeSelf);
        // Wheels stay free at first and lock after another 0.3 s, when the rear smoke is off.
        Assert.False(Wheel(0).fixedAngle);
        Host.Run(0.3f);
        Assert.True(Wheel(0).fixedAngle && Wheel(1).fixedAngle);
        Assert.False(car.DragCarParticBehind.gameObject.activeSelf);
    }

    [Fact]
    public void TapHopsOnlyAfter1_5sRightsTippedCarIgnoresHome()
    {
        Begin();
        // With Home under the finger, a right press neither gives control nor leaves Idel.
        UICamera.currentObject = Level.Add("Home", null, null);
        Press(0, 960);
        Host.Frame();
        Assert.False(car.IsControl);
        Assert.Equal(CarMoveState.Idel, car.NOwCarMoveState);
        TouchScreen.Release(0);

        // Taps count only over the car's ToughCollider; a hop plays button_press and sets body
        // velocity to (5, 5).
        UICamera.currentObject = car.transform.Find("ToughCollider").gameObject;
        Tap();
        Assert.Equal(1, World.Count("button_press"));
        Assert.Equal(new Vector2(5, 5), car.CarBodyRigibody[0].velocity);
        // A tap 1.4 s after the hop is ignored; one 1.6 s after it hops again.
        Host.Run(1.4f);
        Tap();
        Assert.Equal(1, World.Count("button_press"));
        Host.Run(0.2f);
        Tap();
        Assert.Equal(2, World.Count("button_press"));

        // A car rolled to 90 degrees is lifted by UpDistance and set upright by a tap, with no hop
        // sound.
        car.transform.localEulerAngles = new Vector3(0, 0, 90);
        float y = car.transform.position.y;
        Tap();
        Assert.Equal(y + car.UpDistance, car.transform.position.y, 3);
        Assert.Equal(0, car.transform.localEulerAngles.z, 3);
        Assert.Equal(2, World.Count("button_press"));
    }

    [Fact]
    public void SpeedCapsAndLandingHitOnlyAfterLeavingGroundZone()
    {
        Begin();
        Rigidbody2D b = car.CarBodyRigibody[0];
        // (50, -20) becomes (30, -12): both axes are scaled by 0.6, so direction is kept and x is
        // capped at 30.
        b.velocity = new Vector2(50, -20);
        Host.Frame();
        Assert.Equal(new Vector2(30, -12), b.velocity);
        // (-50, 0) becomes -30, so the limit is on size, not sign.
        b.velocity = new Vector2(-50, 0);
        Host.Frame();
        Assert.Equal(-30, b.velocity.x, 3);

        Assert.True(BeWheelStayGround._instance.IsOnGround && BhWheelStayGround._instance.IsOnGround);
        // Both wheels leave the ground, which clears StayGround on both and IsOnGround on
        // BeWheelStayGround.
        Hit("OnCollisionExit2D", new Collision2D(ground), car.wheels);
        Assert.False(BeWheelStayGround._instance.StayGround || BhWheelStayGround._instance.StayGround || BeWheelStayGround._instance.IsOnGround);
        // A landing while the car is still inside a ToughGround(Clone) trigger plays no hit sound.
        Hit("OnCollisionEnter2D", new Collision2D(ground), car.FrontWheel);
        Assert.Equal(0, World.Count("car_falldown_hit"));
        // Leaving those trigger zones arms the landing hit that follows.
        Hit("OnTriggerExit2D", ground, car.GetComponentsInChildren<Transform>().Where(t => t.name == "ToughGround(Clone)").Select(t => t.gameObject).ToArray());
        Hit("OnCollisionEnter2D", new Collision2D(ground), car.FrontWheel);
        Assert.Equal(1, World.Count("car_falldown_hit"));
        Assert.False(car.IsFiedAngle);
        Level.Ground(car, ground);
        Assert.True(BeWheelStayGround._instance.StayGround && BhWheelStayGround._instance.StayGround);
    }

    [Fact]
    public void TrialLevelLosesControlAfter3sAndIgnoresFingers()
    {
        Begin(free: false);
        Press(0, 960);
        // RightMove still holds at 2.8 s and has become LoseControl by 3.1 s, with both wheels
        // locked.
        Run(2.8f);
        Assert.Equal(CarMoveState.RightMove, car.NOwCarMoveState);
        Run(0.3f);
        Assert.Equal(CarMoveState.LoseControl, car.NOwCarMoveState);
        Assert.True(Wheel(0).fixedAngle && Wheel(1).fixedAngle);
        // After that, new fingers change neither IsControl nor Left.
        TouchScreen.Release(0);
        Press(1, 320);
        Assert.False(car.IsControl || car.Left);
        Run(0.2f);
        Assert.Equal(CarMoveState.LoseControl, car.NOwCarMoveState);
    }

    [Fact]
    public void FreeOrBoughtLevelKeepsControl()
    {
        foreach (bool free in new[] { true, false })
        {
            // Both passes run in one test, so World is reset for each. SetPaidForTest(!free) makes
            // the non-free pass a paid one.
            World.New();
            Store.Billing.SetPaidForTest(!free);
            Begin(free: free);
            Press(0, 960);
            // 3.2 s is past the point where the trial level lost control.
            Run(3.2f);
            Assert.Equal(CarMoveState.RightMove, car.NOwCarMoveState);
            Assert.False(Wheel(0).fixedAngle);
        }
    }

    [Fact]
    public void FinishBrakesStopsCheersFlagsAndLoadsStart()
    {
        Begin();
        Press(0, 960);
        Run(0.3f);
        // Entering Finish brakes at once. The next frame removes FingerDownDetector, so touches
        // stop mattering.
        GameObject.Find("Finish").SendMessage("OnTriggerEnter2D", car.GetComponent<Collider2D>());
        Assert.Equal(CarMoveState.DrafCar, car.NOwCarMoveState);
        Host.Frame();
        Assert.Null(car.GetComponent<FingerDownDetector>());
        Host.Run(0.3f);
        // Speed is still above 10 after 0.3 s; the body has stopped by 0.5 s, and the cheer comes
        // about a second later.
        Assert.True(car.CarSpeed > 10);
        Host.Run(0.2f);
        Assert.Equal(Vector2.zero, car.CarBodyRigibody[0].velocity);
        Assert.Equal(0, World.Count("cheers"));
        Host.Run(1);
        Assert.Equal(1, World.Count("cheers"));
        // _showTween holds 18 flags, all true except index 3; Begin set MgrData.id to 3.
        Assert.Equal(Enumerable.Range(0, 18).Select(i => i != 3), App.MgrData._showTween);
        Assert.True(App.MgrData.IsShowFire);
        // Start loads between 2.8 s and 3.0 s after the cheer check.
        Host.Run(2.8f);
        Assert.Equal("Level1", Application.loadedLevelName);
        Host.Run(0.2f);
        Assert.Equal("Start", Application.loadedLevelName);
    }

    [Fact]
    public void HomeButtonLoadsTitle()
    {
        PlayerPrefs.SetString("NowScene", "Level1");
        // OnLoadHomeScene is called on the object Level.Drive returns. It plays button_press,
        // empties NowScene and loads Title.
        Level.Drive("Level1", 1, true).OnLoadHomeScene();
        Host.Frame();
        Assert.Equal(1, World.Count("button_press"));
        Assert.Equal("", PlayerPrefs.GetString("NowScene"));
        Assert.Equal("Title", Application.loadedLevelName);
    }

    [Fact]
    public void AutoMoveFireworksDriveCarAtMaxspeed()
    {
        Begin();
        CarAutoMove auto = null;
        GameObject[] fires = new GameObject[4];
        Host.Build(() =>
        {
            // Builds Fire1 to Fire5, each with a Particle child; Fire1 gets CarAutoMove and the
            // other four fill Fire2 to Fire5.
            for (int i = 0; i < 5; i++)
            {
                GameObject g = Level.Add("Fire" + (i + 1), null, null, typeof(BoxCollider2D));
                Level.Add("Particle", g.transform, null, typeof(ParticleSystem));
                if (i == 0) auto = g.AddComponent<CarAutoMove>(); else fires[i - 1] = g;
            }
            auto.Fire2 = fires[0]; auto.Fire3 = fires[1]; auto.Fire4 = fires[2]; auto.Fire5 = fires[3];
        });
        Host.Frame();
        Collider2D body = car.GetComponent<Collider2D>();
        // Fire1 is triggered twice but plays only one fireworks sound, and it switches the car to
        // AutoMove at Maxspeed.
        Hit("OnTriggerEnter2D", body, auto.gameObject, auto.gameObject);
        Assert.Equal(1, World.Sounds().Count(s => s.StartsWith("fireworks_")));
        Assert.True(auto.GetComponentInChildren<ParticleSystem>().isPlaying);
        Assert.Equal(CarState.AutoMove, car.NowCardSate);
        Host.Run(0.2f);
        Assert.Equal(car.Maxspeed, car.CarSpeed);
        Assert.Equal(CarMoveState.RightMove, car.NOwCarMoveState);
        // Each of the other four is triggered twice; the total of 5 fireworks sounds means each
        // plays once.
        Hit("OnTriggerEnter2D", body, fires.Concat(fires).ToArray());
        Assert.All(fires, f => Assert.True(f.GetComponentInChildren<ParticleSystem>().isPlaying));
        Assert.Equal(5, World.Sounds().Count(s => s.StartsWith("fireworks_")));
    }
}
