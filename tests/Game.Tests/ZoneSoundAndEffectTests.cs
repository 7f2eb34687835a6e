/*
 * Checks zone triggers, prop sounds, car angle control, band-based car effects, shafts, bottom
 * colliders, smoke and scenery. Each test adds objects through Level.Add, often inside Host.Build.
 * It sends engine callbacks by name and advances time with Host.Frame or Host.Run. It then
 * inspects physics values, renderer state, spawned clones found by name, and the clips World.Count
 * reports. Several tests move the "ESCAnmationLeft" marker during the run to switch behaviour
 * between the two band states.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ZoneSoundAndEffectTests
{
    /// <summary>
    /// Each test instance starts from a fresh world.
    /// </summary>
    public ZoneSoundAndEffectTests() { World.New(); }

    /// <summary>
    /// Drives level "L" and runs one frame before returning the car instance.
    /// </summary>
    static CardFigerMove Car() { Level.Drive("L", 1, true); Host.Frame(); return CardFigerMove._instance; }
    /// <summary>
    /// The object is named after the tag unless a name is given, so Col("Tool", "Bullet(Clone)")
    /// makes a Tool-tagged object named like a bullet clone.
    /// </summary>
    static Collider2D Col(string tag, string name = null) { return Level.Add(name ?? tag, null, tag, typeof(BoxCollider2D)).GetComponent<Collider2D>(); }
    /// <summary>
    /// Places a named transform at world x, optionally under a parent.
    /// </summary>
    static Transform At(string name, float x, Transform parent = null) { Transform t = Level.Add(name, parent, null).transform; t.position = new Vector3(x, 0, 0); return t; }
    static void Hit(GameObject g, Collider2D c) { g.SendMessage("OnCollisionEnter2D", new Collision2D(c)); }
    /// <summary>
    /// Counts scene objects by exact name, e.g. "Ice(Clone)".
    /// </summary>
    static int N(string name) { return Object.FindObjectsOfType<GameObject>().Count(g => g.name == name); }
    static float Alpha(GameObject g) { return g.GetComponent<SpriteRenderer>().color.a; }

    [Fact]
    public void GravityZoneFlipsAndRestoresEnteringBody()
    {
        Rigidbody2D body = Car().CarBodyRigibody[0];
        GameObject flip = Level.Add("Flip", null, null, typeof(GravityControl)), back = Level.Add("Back", null, null, typeof(GravityControl));
        flip.GetComponent<GravityControl>().IsUseGravity = false;
        flip.SendMessage("OnTriggerEnter2D", body.GetComponent<Collider2D>());
        // A zone with IsUseGravity false sets the entering body's gravity to −1; a default zone
        // sets it back to 1.
        Assert.Equal(-1, body.gravityScale);
        back.SendMessage("OnTriggerEnter2D", body.GetComponent<Collider2D>());
        Assert.Equal(1, body.gravityScale);
    }

    [Fact]
    public void DoorOpensOnceOnFirstHitNotByBullet()
    {
        GameObject door = Level.Add("Door", null, null, typeof(Animator), typeof(Door));
        Animator anim = door.GetComponent<Animator>();
        // The animator starts disabled, so the door counts as open once it is enabled.
        anim.enabled = false;
        door.SendMessage("OnTriggerEnter2D", Col("Tool", "Bullet(Clone)"));
        door.SendMessage("OnTriggerEnter2D", Col("Player"));
        // A bullet-named Tool and a Player contact do not open it.
        Assert.False(anim.enabled);
        door.SendMessage("OnTriggerEnter2D", Col("Wheel"));
        door.SendMessage("OnTriggerEnter2D", Col("Car"));
        Assert.True(anim.enabled);
        // The wheel opens it and the following car contact adds no second door_open.
        Assert.Equal(1, World.Count("door_open"));
    }

    [Fact]
    public void BridgeSoundsOnlyWhileVisible()
    {
        GameObject s = null, x = null, c = null;
        Host.Build(() =>
        {
            s = Level.Add("S", null, null, typeof(SingleBridgeAudio));
            x = Level.Add("X", null, null, typeof(XieBianqiaoAudio));
            c = Level.Add("C", null, null, typeof(CircleBrigerAudio));
        });
        Host.Frame();
        Collider2D car = Col("Car");
        Hit(s, car); Hit(c, car); x.SendMessage("OnTriggerEnter2D", car);
        // Contacts before the objects are visible make no sound at all.
        Assert.Empty(World.Sounds());
        foreach (GameObject g in new[] { s, x, c }) g.SendMessage("OnBecameVisible");
        Hit(s, car); Hit(s, car);
        x.SendMessage("OnTriggerEnter2D", car);
        x.SendMessage("OnTriggerEnter2D", Col("Wheel"));
        x.SendMessage("OnTriggerEnter2D", Col("StartCollider"));
        // The two single-bridge hits and the three enters on the slanted bridge give three
        // cartoon_hit and three rotate_down clips.
        Assert.Equal(3, World.Count("cartoon_hit"));
        Assert.Equal(3, World.Count("rotate_down"));
        Hit(c, car);
        AudioSource wood = Object.FindObjectsOfType<AudioSource>().Single(a => a.clip.name == "wood_rotate");
        Assert.True(wood.isPlaying);
        c.SendMessage("OnBecameInvisible");
        Hit(c, car);
        // Once invisible, the circle bridge's wood_rotate stops, and a further hit neither
        // restarts it nor adds a new source.
        Assert.False(wood.isPlaying);
        Assert.Equal(1, World.Count("wood_rotate"));
    }

    [Fact]
    public void PropSoundsForTheirHittersOnly()
    {
        GameObject y = null, j = null, link = null, roll = null;
        GlassRode glass = null;
        Host.Build(() =>
        {
            y = Level.Add("Y", null, null, typeof(YellowBridgeAudio));
            j = Level.Add("J", null, null, typeof(JumpTrigonAudio));
            link = Level.Add("Link", null, null);
            Level.Add("Chain", null, null, typeof(IronChainSound)).GetComponent<IronChainSound>().Iron = new[] { Level.Add("Link0", null, null), link };
            roll = Level.Add("Roll", null, null);
            Level.Add("Tough", null, null, typeof(ToughAudio)).GetComponent<ToughAudio>().RollGameObjects = new[] { roll };
            glass = Level.Add("Glass", null, null, typeof(GlassRode)).GetComponent<GlassRode>();
            glass.LeftTr = Level.Add("LT", null, null); glass.RightTr = Level.Add("RT", null, null);
            glass.LeftPt = Level.Add("LP", null, null, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
            glass.RightPt = Level.Add("RP", null, null, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
        });
        Host.Frame();
        // The chain collider is untagged and placed on layer 26.
        Collider2D car = Col("Car"), wheel = Col("Wheel"), chain = Col("Untagged");
        chain.gameObject.layer = 26;
        foreach (Collider2D h in new[] { wheel, chain, chain }) y.SendMessage("OnTriggerEnter2D", h);
        foreach (Collider2D h in new[] { car, wheel, wheel }) j.SendMessage("OnTriggerEnter2D", h);
        for (int i = 0; i < 4; i++) Hit(link, car);
        Hit(roll, chain);
        glass.LeftTr.SendMessage("OnTriggerEnter2D", wheel);
        // A wheel on the glass's left trigger starts no particles; the car starts them on each
        // side.
        Assert.False(glass.LeftPt.isPlaying);
        glass.LeftTr.SendMessage("OnTriggerEnter2D", car); glass.LeftTr.SendMessage("OnTriggerEnter2D", car);
        glass.RightTr.SendMessage("OnTriggerEnter2D", car);
        Assert.True(glass.LeftPt.isPlaying && glass.RightPt.isPlaying);
        Assert.Equal(2, World.Count("chain_3"));
        Assert.Equal(2, World.Count("cartoon_hit_2"));
        // Four car hits on a chain link give four chain_1 or chain_2 clips, and both clips appear.
        Assert.Equal(4, World.Count("chain_1") + World.Count("chain_2"));
        Assert.True(World.Count("chain_1") > 0 && World.Count("chain_2") > 0);
        // The roll object hit by the chain collider gives one car_falldown_hit.
        Assert.Equal(1, World.Count("car_falldown_hit"));
        // Three car enters on the glass triggers, two of them on the left, give two strong_wind
        // clips.
        Assert.Equal(2, World.Count("strong_wind"));
    }

    [Fact]
    public void AirborneCarIsTurnedTowardLevel()
    {
        CardFigerMove car = Car();
        Transform t = car.transform;
        Rigidbody2D rb = car.CarBodyRigibody[0];
        SingleaBodyCarAngleController one = car.gameObject.AddComponent<SingleaBodyCarAngleController>();
        // Sets the car's angle, clears its spin, runs one frame and returns the resulting angular
        // velocity.
        System.Func<float, float> tilt = z => { t.localEulerAngles = new Vector3(0, 0, z); rb.angularVelocity = 0; Host.Frame(); return rb.angularVelocity; };
        // k = 0.02 × 57.296 / 1.001 ≈ 1.1448, so −500k ≈ −572.4 at 50° and 150k ≈ 171.7 at −30°.
        float k = 0.02f * Mathf.Rad2Deg / 1.001f;
        Assert.Equal(-500 * k, tilt(50), 1f);
        Assert.Equal(150 * k, tilt(-30), 1f);
        // At 20° the car is not turned.
        Assert.Equal(0, tilt(20));
        one.enabled = false;
        Transform rear = At("CarBhBody", -2, t.parent);
        car.gameObject.AddComponent<TwoBodyCardAngleController>().CarBhBody = rear.gameObject;
        rear.localEulerAngles = new Vector3(0, 0, 20);
        tilt(30);
        Assert.Equal(29.58f, t.localEulerAngles.z, 0.01f);
        // With the two-body controller both bodies shrink by the same factor 0.986: 30° becomes
        // 29.58° and 20° becomes 19.72°.
        Assert.Equal(19.72f, rear.localEulerAngles.z, 0.01f);
        Level.Ground(car, Col("Ground"));
        Host.Frame();
        // Once grounded, the angle is left at 29.58°.
        Assert.Equal(29.58f, t.localEulerAngles.z, 0.01f);
    }

    [Fact]
    public void NoTapZonesTurnCarTapsOff()
    {
        CardFigerMove car = Car();
        Collider2D body = car.GetComponent<Collider2D>();
        GameObject zone = Level.Add("Zone", null, null, typeof(PointAndAnimationController));
        zone.SendMessage("OnTriggerStay2D", body);
        // Staying in the zone turns off both car taps and animations; leaving turns them back on.
        Assert.False(car.IsPointCar || App.MgrData.IsAnimation);
        zone.SendMessage("OnTriggerExit2D", body);
        Assert.True(car.IsPointCar && App.MgrData.IsAnimation);
        CamereaTest._instance.NowSceneType = SceneType.HasRing;
        Transform left = null;
        Host.Build(() => { left = At("ContPointLeft", 2); At("ContPointRight", 9); car.gameObject.AddComponent<CantPointCar>(); });
        Host.Run(0.2f);
        // In a HasRing scene the car stays tappable with the left marker at x 2, but not once it
        // moves to −2.
        Assert.True(car.IsPointCar);
        left.position = new Vector3(-2, 0, 0);
        Host.Run(0.2f);
        Assert.False(car.IsPointCar);
    }

    [Fact]
    public void CarDropsAndFiresOnlyOutsideBand()
    {
        CardFigerMove car = Car();
        GameObject c = car.gameObject;
        Transform ct = c.transform, left = null;
        // With mass 10 each cannon shot below changes the body's x velocity by −10.
        car.CarBodyRigibody[0].mass = 10;
        // A patient with Speed 4 moves left at 4.
        Host.Prefab("AnimationPrefab/PatientPrefab", r => { r.AddComponent<Rigidbody2D>(); r.AddComponent<PatientCar>().Speed = 4; });
        Host.Build(() =>
        {
            left = At("ESCAnmationLeft", -5); At("ESCAnmationRight", 5);
            IceCarAnimation ice = c.AddComponent<IceCarAnimation>();
            ice.IceCreamPrefab = Host.Prefab("Prefab/Ice", null); ice.IceCreamTrS = ct;
            RubbishCarAniamtion rub = c.AddComponent<RubbishCarAniamtion>();
            rub.RubbishPrefab = Host.Prefab("Prefab/Rub", null); rub.RubbishBorthPos = ct;
            rub.RubbishHoverJoint2D = Level.Add("Hover", ct, null, typeof(HingeJoint2D)).GetComponent<HingeJoint2D>();
            GameObject bullet = Level.Add("Bullet", ct, null, typeof(SpriteRenderer), typeof(Bullet));
            bullet.SetActive(false);
            c.AddComponent<GunCarFire>().Bullet = bullet;
            c.AddComponent<AmbulanceAnimationController>().PatientTRs = ct;
        });
        Collider2D ground = Col("Ground");
        c.SendMessage("OnTriggerEnter2D", ground);
        c.SendMessage("OnTriggerStay2D", ground);
        Host.Run(0.1f);
        // Entering, staying and leaving the ground drops a patient; 2 s later it is unparented and
        // moving at (−4, 0), and within 8 more seconds it is gone.
        c.SendMessage("OnTriggerExit2D", ground);
        Host.Run(2);
        GameObject patient = GameObject.Find("PatientPrefab(Clone)");
        Assert.Equal(new Vector2(-4, 0), patient.GetComponent<Rigidbody2D>().velocity);
        Assert.Null(patient.transform.parent);
        Host.Run(8);
        Assert.False(patient);
        // While the band spans −5 to 5 there is no ice cream, rubbish or cannon fire.
        Assert.Equal(0, N("Ice(Clone)") + N("Rub(Clone)") + World.Count("canontruck_fire"));
        // Moving the left marker to 10 makes all three effects happen within 16 s.
        left.position = new Vector3(10, 0, 0);
        Host.Run(16);
        Assert.Equal(1, N("Ice(Clone)"));
        // The rubbish moves left at 8, and only one ice cream and one rubbish are made.
        Assert.Equal(new Vector2(-8, 0), GameObject.Find("Rub(Clone)").GetComponent<Rigidbody2D>().velocity);
        Assert.Equal(1, N("Rub(Clone)"));
        int shots = World.Count("canontruck_fire");
        // One or two shots are allowed in that time, and the car's x velocity must be −10 per
        // shot.
        Assert.InRange(shots, 1, 2);
        Assert.Equal(-10 * shots, car.CarBodyRigibody[0].velocity.x, 0.01f);
        GameObject b = GameObject.Find("Bullet(Clone)");
        Assert.Equal(new Vector2(35, 0), b.GetComponent<Rigidbody2D>().velocity);
        Hit(b, car.GetComponent<Collider2D>());
        // Hitting the car does not start the bullet's fade; hitting the ground does, and the
        // bullet is gone 5 s later.
        Assert.False(b.GetComponent<Bullet>().IsChangeApha);
        Hit(b, ground);
        Host.Run(5);
        Assert.False(b);
    }

    [Fact]
    public void ShaftsKeepThreePillarsThatFadeInFallAndFadeOut()
    {
        // The shaft list is static, so it is emptied here to start from zero.
        shaftController.ShaftsList.Clear();
        GameObject pre = Host.Prefab("Prefab/Shaft", r => { r.AddComponent<SpriteRenderer>(); r.AddComponent<Shaft>(); });
        Transform[] slots = null;
        Host.Build(() =>
        {
            At("ESCAnmationLeft", 10); At("ESCAnmationRight", 20);
            shaftController s = Level.Add("Shafts", null, null, typeof(shaftController)).GetComponent<shaftController>();
            // Four slots at x 0 to 3 under the controller.
            slots = Enumerable.Range(0, 4).Select(i => At("Slot", i, s.transform)).ToArray();
            s.Shafts = slots.Select(t => t.gameObject).ToArray(); s.ShaftPrefabs = pre;
        });
        App.MgrData.IsAnimation = false;
        Host.Run(2);
        // No shaft appears while animations are off.
        Assert.Empty(shaftController.ShaftsList);
        App.MgrData.IsAnimation = true;
        Host.Run(2);
        GameObject first = shaftController.ShaftsList.Single();
        Assert.Equal(slots[0], first.transform.parent);
        Assert.InRange(Alpha(first), 0.1f, 0.9f);
        // Two seconds after animations turn on, one shaft sits in slot 0, partly faded in, with no
        // Rigidbody2D yet.
        Assert.Null(first.GetComponent<Rigidbody2D>());
        Host.Run(6);
        Assert.Equal(3, shaftController.ShaftsList.Count);
        Assert.Equal(0, slots[3].childCount);
        // Six seconds later there are three shafts, slot 3 is still empty, and the first shaft now
        // falls with mass 0.1.
        Assert.Equal(0.1f, first.GetComponent<Rigidbody2D>().mass);
        Hit(first, Col("Ground"));
        // Touching the ground detaches the shaft from its slot.
        Assert.Null(first.transform.parent);
        Host.Run(4.5f);
        Assert.True(first && Alpha(first) < 0.2f);
        Host.Run(0.5f);
        // It is nearly faded 4.5 s later and gone by 5 s.
        Assert.False(first);
        Assert.Equal(3, shaftController.ShaftsList.Count);
        // The list is back at three and slot 0 holds a new shaft.
        Assert.Equal(1, slots[0].childCount);
    }

    [Fact]
    public void BottomCollidersFollowBandAndPropellerSpins()
    {
        CardFigerMove car = Car();
        GameObject c = car.gameObject;
        Transform left = null, prop = null;
        IceCarBottomColliderController ice = null;
        BoxCollider2D wood = null;
        PolygonCollider2D poly = null;
        GameObject bottom = Host.Prefab("Prefab/Bottom", r => r.AddComponent<BoxCollider2D>());
        Host.Build(() =>
        {
            left = At("ESCAnmationLeft", -5); Transform right = At("ESCAnmationRight", 5);
            ice = c.AddComponent<IceCarBottomColliderController>(); ice.BottomLeftBottomCollder = bottom;
            GameObject w = Level.Add("Behind", c.transform, null, typeof(BoxCollider2D), typeof(WoodCarBehindColliderCarBodyCollider));
            w.GetComponent<WoodCarBehindColliderCarBodyCollider>().Left = left; w.GetComponent<WoodCarBehindColliderCarBodyCollider>().Right = right;
            wood = w.GetComponent<BoxCollider2D>();
            prop = Level.Add("Propeller", c.transform, null, typeof(PolygonCollider2D), typeof(PropellerRotate)).transform;
            PropellerRotate pr = prop.GetComponent<PropellerRotate>(); pr.IceCarBottomCollider = ice; pr.ShipCarPoly = poly = prop.GetComponent<PolygonCollider2D>();
        });
        // Degrees turned in one frame, wrapped by +360 mod 360, so a turn from 355° to 3° counts
        // as 8.
        System.Func<float> spin = () => { float z = prop.localEulerAngles.z; Host.Frame(); return (prop.localEulerAngles.z - z + 360) % 360; };
        Host.Run(0.6f);
        Assert.False(ice.IsHaveCollider || wood.enabled || !poly.isTrigger);
        // Inside the −5 to 5 band there is no bottom collider, the wood collider is off, the
        // propeller polygon is a trigger, and the propeller turns 8° a frame.
        Assert.Equal(8, spin(), 0.01f);
        left.position = new Vector3(10, 0, 0);
        Host.Run(0.5f);
        // With the left marker at 10 all three switch: the bottom collider exists, wood is on and
        // the polygon is solid.
        Assert.True(ice.IsHaveCollider && wood.enabled && !poly.isTrigger);
        Transform made = c.transform.Find("Bottom(Clone)");
        Assert.Equal(Vector3.zero, made.localPosition);
        Host.Run(1);
        // The bottom clone sits at the car's local origin and is not duplicated a second later.
        Assert.Equal(1, N("Bottom(Clone)"));
        left.position = new Vector3(-5, 0, 0);
        Host.Run(0.5f);
        Assert.False(made);
        // Moving the marker back to −5 removes the clone and disables the wood collider again.
        Assert.False(wood.enabled);
        Collider2D ground = Col("Ground");
        Level.Ground(car, ground);
        Host.Frame();
        UICamera.currentObject = ground.gameObject;
        TouchScreen.Press(0, new Vector2(1000, 360));
        Host.Frame();
        // Grounded with a press at x 1000, the propeller turns 40° a frame.
        Assert.Equal(40, spin(), 0.01f);
    }

    [Fact]
    public void EffectsFadeOrRemoveThemselves()
    {
        GameObject up = null, fx = null, fire = null, spark = null;
        Host.Build(() =>
        {
            up = Level.Add("UpSupport", null, null, typeof(SpriteRenderer), typeof(DoubleCarUpSupport));
            fx = Level.Add("Fx", null, null, typeof(SpriteRenderer), typeof(AnimationPrefabSelf));
            fire = Level.Add("Fire", null, null, typeof(FireAniamationControl));
            spark = Level.Add("Spark", fire.transform, null, typeof(Animator));
        });
        Host.Frame();
        up.SendMessage("OnTriggerEnter2D", Col("Car"));
        Assert.Equal(0, up.GetComponent<SpriteRenderer>().sortingOrder);
        up.SendMessage("OnTriggerEnter2D", Col("Ground"));
        // A car contact leaves the sorting order at 0; a ground contact sets it to 16.
        Assert.Equal(16, up.GetComponent<SpriteRenderer>().sortingOrder);
        Host.Run(0.5f);
        Assert.True(spark && fire);
        Host.Run(0.06f);
        // The spark is removed between 0.5 and 0.56 s while its fire parent remains.
        Assert.False(spark);
        Assert.True(fire);
        // 255 reduced by 70.5 for each of 0.58 seconds, scaled to 0–1: (255 − 40.89) / 255 ≈ 0.84.
        Assert.Equal((255 - 70.5f * 0.58f) / 255, Alpha(fx), 0.01f);
        Assert.True(Physics2D.GetIgnoreLayerCollision(14, 25));
        Host.Run(0.06f);
        // The fire object itself is gone 0.06 s later, and the effect sprite 2.4 s after that.
        Assert.False(fire);
        Host.Run(2.4f);
        Assert.False(fx);
    }

    [Fact]
    public void SmokeFollowsCarSpeedAndControl()
    {
        CardFigerMove car = Car();
        ParticleSystem smoke = null, trail = null;
        Host.Build(() =>
        {
            smoke = Level.Add("Smoke", car.transform, null, typeof(ParticleSystem), typeof(ParticleShowController)).GetComponent<ParticleSystem>();
            trail = Level.Add("Trail", null, null, typeof(ParticleSystem), typeof(ParticleSystemRenderer), typeof(PaiticleShow)).GetComponent<ParticleSystem>();
            trail.GetComponent<PaiticleShow>().sortingOrder = 7;
        });
        Host.Frame();
        // The trail's renderer takes the sorting order 7 set on PaiticleShow.
        Assert.Equal(7, trail.GetComponent<Renderer>().sortingOrder);
        // At rest the smoke uses emission 2, lifetime 0.5 and size 1.5.
        Assert.Equal(new[] { 2, 0.5f, 1.5f }, new[] { smoke.emissionRate, smoke.startLifetime, smoke.startSize });
        Collider2D ground = Col("Ground");
        Level.Ground(car, ground);
        Host.Frame();
        UICamera.currentObject = ground.gameObject;
        TouchScreen.Press(0, new Vector2(1000, 360));
        for (int i = 0; i < 10; i++)
        {
            Level.Ground(car, ground); Host.Frame();
            // On the fourth pressed frame only the emission has changed, to 20.
            if (i == 3) Assert.Equal(new[] { 20, 0.5f, 1.5f }, new[] { smoke.emissionRate, smoke.startLifetime, smoke.startSize });
        }
        // After ten pressed frames it settles at emission 15, lifetime 0.3 and size 2.
        Assert.Equal(new[] { 15, 0.3f, 2 }, new[] { smoke.emissionRate, smoke.startLifetime, smoke.startSize });
    }

    [Fact]
    public void ScenerySetsCloudsBordersAndLayers()
    {
        Transform a = null, b = null, border = null, mass = null;
        Host.Build(() =>
        {
            CloudMove clouds = Level.Add("Clouds", null, null, typeof(CloudMove)).GetComponent<CloudMove>();
            a = At("Cloud", 0, clouds.transform); b = At("Cloud", 10.1f, clouds.transform);
            // Cloud b starts at 10.1, already past the right border of 10.
            clouds.Clouds = new[] { a, b }; clouds.LeftBorder = -10; clouds.RightBorder = 10;
            border = Level.Add("Border", null, null, typeof(BorderLeft)).transform;
            border.GetComponent<BorderLeft>().LeftBorderPos = -7; border.localPosition = new Vector3(-5, 2, 0);
            mass = Level.Add("Mass", null, null, typeof(AddMass)).transform;
            mass.localPosition = new Vector3(4, 3, 0);
            Level.Add("Layers", null, null, typeof(IgnoreLayerCollider), typeof(LayerColliderIgnore));
        });
        // AddMass sets y to 0.82 before any frame runs.
        Assert.Equal(new Vector3(4, 0.82f, 0), mass.localPosition);
        Host.Run(1);
        Assert.Equal(0.5f, a.localPosition.x, 0.001f);
        // One second moves a by 0.5 to 0.5; b ends at −9.5, which fits b being put back at the
        // left border −10 and then moving 0.5.
        Assert.Equal(-9.5f, b.localPosition.x, 0.001f);
        // The border snaps to its LeftBorderPos of −7 and keeps y.
        Assert.Equal(new Vector3(-7, 2, 0), border.localPosition);
        Assert.True(new[] { 8, 9, 20 }.All(l => Physics2D.GetIgnoreLayerCollision(l, 18)) && Physics2D.GetIgnoreLayerCollision(20, 26));
        LayerColliderIgnore._instance.IgnoreCollider(3, 5, true);
        // Physics2D layer ignoring is symmetric, so the pair set as (3, 5) reads back as (5, 3).
        Assert.True(Physics2D.GetIgnoreLayerCollision(5, 3));
        LayerColliderIgnore._instance.IgnoreCollider(3, 5, false);
        Assert.False(Physics2D.GetIgnoreLayerCollision(5, 3));
        mass.localPosition = new Vector3(4, 5, 0);
        mass.gameObject.SetActive(false); mass.gameObject.SetActive(true);
        // Disabling and re-enabling the object puts y back to 0.82 after it was moved to 5.
        Assert.Equal(0.82f, mass.localPosition.y);
        Screen.SetResolution(1024, 768, true);
        Host.Build(() => { border = Level.Add("Border", null, null, typeof(BorderLeft)).transform; border.localPosition = new Vector3(-5, 2, 0); });
        Host.Frame();
        // At 1024×768 a new border with no LeftBorderPos set stays at x −5.
        Assert.Equal(-5, border.localPosition.x);
    }
}
