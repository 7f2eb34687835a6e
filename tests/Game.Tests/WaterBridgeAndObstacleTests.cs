/*
 * Exercises water, magnet-and-star, bubble, falling-rock, bridge and road-block behaviours in a
 * level with a car. Each test builds scene objects with the helpers below and calls engine
 * callbacks by name through SendMessage instead of running real physics contacts. It then checks
 * velocities, flags, sounds and destruction at chosen times. Times come either from relative
 * Host.Run steps or from At, which runs to an absolute game time, so the assertion order inside a
 * test follows the timeline. Sounds are counted through World.Count, which sees every AudioSource
 * started so far.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class WaterBridgeAndObstacleTests
{
    /// <summary>
    /// xUnit creates a new instance for each test, so every test starts from the empty world that
    /// World.New sets up.
    /// </summary>
    public WaterBridgeAndObstacleTests() { World.New(); }

    /// <summary>
    /// Callback names passed to SendMessage to stand for trigger and collision contacts.
    /// </summary>
    const string TE = "OnTriggerEnter2D", CE = "OnCollisionEnter2D";
    /// <summary>
    /// Sets the "CarName" preference before the level is driven, so it is in place when the car is
    /// built; scene 2 drives "Level2". Returns the static car instance afterwards.
    /// </summary>
    static CardFigerMove Car(string name = "Racer", int scene = 1)
    {
        PlayerPrefs.SetString("CarName", name);
        Level.Drive("Level" + scene, scene, true);
        return CardFigerMove._instance;
    }
    static GameObject Add(string name, params Type[] t) => Level.Add(name, null, null, t);
    /// <summary>
    /// Appends T after the extra types, so Make&lt;WateStateMove&gt;(typeof(BoxCollider2D)) adds
    /// the collider before the behaviour; the object is named after T.
    /// </summary>
    static T Make<T>(params Type[] t) where T : Component => Add(typeof(T).Name, t.Append(typeof(T)).ToArray()).GetComponent<T>();
    static Collider2D Col(Component c) => c.GetComponent<Collider2D>();
    /// <summary>
    /// Builds a collision whose other collider is the given component's collider, for use as an
    /// OnCollisionEnter2D argument.
    /// </summary>
    static Collision2D Hit(Component c) => new Collision2D(Col(c));
    /// <summary>
    /// Passes when the two vectors are less than 0.01 apart; the failure message shows both.
    /// </summary>
    static void Is(Vector2 want, Vector2 got) => Assert.True((want - got).magnitude < 0.01f, want + " != " + got);
    /// <summary>
    /// Marks the component's object as the one under the touch, then presses touch 0 at height 360;
    /// the tests use x 960 and x 300 to get opposite directions.
    /// </summary>
    static void Press(Component over, float x) { UICamera.currentObject = over.gameObject; TouchScreen.Press(0, new Vector2(x, 360)); }
    /// <summary>
    /// Runs to absolute game time t plus a 0.02 margin; e.g. at Time.time 0.5, At(1.1f) runs 0.62
    /// seconds.
    /// </summary>
    static void At(float t) => Host.Run(t + 0.02f - Time.time);
    /// <summary>
    /// One transform named "P" per x, all at height 1.
    /// </summary>
    static Transform[] Points(params float[] xs) => xs.Select(x => { Transform t = Add("P").transform; t.position = new Vector3(x, 1, 0); return t; }).ToArray();

    // One water step on a car body at speed vx: (push on vx, torque added).
    static Vector2 Stay(Component water, Rigidbody2D body, float vx)
    {
        // Velocity and spin are reset first so the result reflects only this one water message.
        body.velocity = new Vector2(vx, 0);
        body.angularVelocity = 0;
        water.SendMessage("OnTriggerStay2D", Col(body));
        // Velocity change on x; the spin is divided by 0.02 × Rad2Deg, so a y of 20 means an
        // angular velocity of 20 × 0.02 × 57.3 ≈ 22.9.
        return new Vector2(body.velocity.x - vx, body.angularVelocity / (0.02f * Mathf.Rad2Deg));
    }

    [Fact]
    public void WaterPushesTiltsSpraysSoundsAndFloatsInScene2()
    {
        CardFigerMove car = Car(scene: 2);
        Rigidbody2D body = car.CarBodyRigibody[0];
        Behaviour angle = car.gameObject.AddComponent<SingleaBodyCarAngleController>();
        // A floating part hung 2 units below the car; after one frame it must be rising faster
        // than 0.2.
        GameObject part = Level.Add("Part", car.transform, null, typeof(Rigidbody2D), typeof(FloatingObject));
        part.transform.localPosition = new Vector3(0, -2, 0);
        WateStateMove water = null;
        DropWaterWaterFlower flower = null;
        WaterFullAudio fall = null;
        Host.Build(() =>
        {
            water = Make<WateStateMove>(typeof(BoxCollider2D));
            flower = Make<DropWaterWaterFlower>(typeof(BoxCollider2D));
            Level.Add("Spray", flower.transform, null, typeof(ParticleSystem));
            fall = Make<WaterFullAudio>();
        });
        Host.Frame();
        Assert.True(part.GetComponent<FloatingObject>() && part.GetComponent<Rigidbody2D>().velocity.y > 0.2f);
        Press(water, 960);
        // Pressing right gives the same 0.12 push at speeds 0, 3 and 5, while the y value grows
        // 20, 40, 60.
        Is(new Vector2(0.12f, 20), Stay(water, body, 0));
        // The angle controller is switched off while the water is driving the car.
        Assert.False(angle.enabled);
        Is(new Vector2(0.12f, 40), Stay(water, body, 3));
        Is(new Vector2(0.12f, 60), Stay(water, body, 5));
        TouchScreen.Release(0);
        // With no touch there is no push or torque, and the angle controller comes back on.
        Is(Vector2.zero, Stay(water, body, 0));
        Assert.True(angle.enabled);
        Press(water, 300);
        // A press at x 300 mirrors both values and also flips the car's Right flag and its move
        // state.
        Is(new Vector2(-0.12f, -20), Stay(water, body, 0));
        Assert.False(angle.enabled || car.Right);
        Assert.Equal(CarMoveState.LeftMove, car.NOwCarMoveState);
        // Leaving the water also turns the angle controller back on.
        water.SendMessage("OnTriggerExit2D", Col(car));
        Assert.True(angle.enabled);

        ParticleSystem spray = flower.GetComponentInChildren<ParticleSystem>();
        // The spray plays while the car stays in the flower's trigger and stops on exit.
        flower.SendMessage("OnTriggerStay2D", Col(car));
        Assert.True(spray.isPlaying);
        flower.SendMessage("OnTriggerExit2D", Col(car));
        Assert.True(spray.isStopped);

        // Single requires exactly one waterfall loop source; it loops but stays silent until the
        // object becomes visible.
        AudioSource loop = Object.FindObjectsOfType<AudioSource>().Single(s => s.clip.name == "water_fall_loop");
        Assert.True(loop.loop && !loop.isPlaying);
        fall.SendMessage("OnBecameVisible");
        Assert.True(loop.isPlaying);
        fall.SendMessage("OnBecameInvisible");
        Assert.False(loop.isPlaying);
    }

    [Fact]
    public void StoneCarInWaterUsesTorque100AndPush10()
    {
        CardFigerMove car = Car("StoneCar");
        car.gameObject.AddComponent<SingleaBodyCarAngleController>();
        WateStateMove water = null;
        Host.Build(() => water = Make<WateStateMove>(typeof(BoxCollider2D)));
        Host.Frame();
        Press(water, 960);
        // With the StoneCar the same press gives a push of 0.2 and a y of 100/3 ≈ 33.3.
        Is(new Vector2(0.2f, 100 / 3f), Stay(water, car.CarBodyRigibody[0], 0));
    }

    [Fact]
    public void MagnetGivesTheStarColliderThatCollectsStars()
    {
        CardFigerMove car = Car();
        // The collider prefab has a hidden "Count" sprite with a tween; the star touches later
        // show it and change its CountTimer.
        Host.Prefab("Prefab/StartCollider", r =>
        {
            r.tag = "StartCollider";
            r.AddComponent<CircleCollider2D>();
            r.AddComponent<StartCollider>();
            Level.Add("Count", r.transform, null, typeof(SpriteRenderer), typeof(TweenAnimationSHow)).GetComponent<SpriteRenderer>().enabled = false;
        });
        GameObject star = Host.Prefab("Prefab/Star", r => { r.AddComponent<CircleCollider2D>(); r.AddComponent<Animator>(); r.AddComponent<Stars>(); });
        Magnet magnet = null;
        StartSpwan spawn = null;
        Host.Build(() =>
        {
            magnet = Make<Magnet>(typeof(CircleCollider2D));
            magnet.transform.position = new Vector3(3, 1, 0);
            spawn = Make<StartSpwan>();
            spawn.StartPrefab = star;
            // Three star spawn points at x 1, 2 and 3.
            spawn.StartPoss = Points(1, 2, 3);
        });
        Host.Frame();
        Transform player = car.Player.transform;
        magnet.SendMessage(TE, Col(car));
        // The second enter must not repeat the pickup: the check below expects one item_collect_1.
        magnet.SendMessage(TE, Col(car));
        Host.Run(0.3f);
        Assert.Equal(player, magnet.transform.parent);
        // After 0.3 s the magnet is attached to the player and partly shrunk; it is gone 0.7 s
        // later.
        Assert.InRange(magnet.transform.localScale.x, 0.1f, 0.9f);
        Host.Run(0.7f);
        Assert.True(magnet == null);
        Assert.Equal(1, World.Count("item_collect_1"));
        Transform sc = player.Find("StartCollider(Clone)");

        spawn.SendMessage("OnBecameVisible");
        // Two visibility messages still give three stars, one per spawn point.
        spawn.SendMessage("OnBecameVisible");
        Host.Frame();
        Assert.Equal(3, Object.FindObjectsOfType<Stars>().Length);
        // first is the star under spawn point 0; second is any other star.
        Stars first = spawn.StartPoss[0].GetChild(0).GetComponent<Stars>(), second = Object.FindObjectsOfType<Stars>().First(s => s != first);
        SpriteRenderer count = sc.GetComponentInChildren<SpriteRenderer>();
        TweenAnimationSHow show = sc.GetComponentInChildren<TweenAnimationSHow>();
        first.SendMessage(TE, Col(sc));
        Assert.True(count.enabled);
        second.SendMessage(TE, Col(sc));
        // A second touch sets CountTimer to 0.6, checked to three decimals.
        Assert.Equal(0.6f, show.CountTimer, 3);
        Host.Run(0.2f);
        // No coin sound 0.2 s after the touches, two by 0.3 s; by then the first star has had its
        // "CarTough" trigger and sits at local zero.
        Assert.Equal(0, World.Count("coin_magic"));
        Assert.True(first.GetComponent<Animator>().IsTriggered("CarTough"));
        Assert.Equal(Vector3.zero, first.transform.localPosition);
        Host.Run(0.1f);
        Assert.Equal(2, World.Count("coin_magic"));
        Assert.True(first);
        Host.Run(0.2f);
        // The star is removed between 0.3 and 0.5 s after the touch.
        Assert.False(first);
        Assert.True(count.enabled);
        Host.Run(0.15f);
        Assert.False(count.enabled);
        // The count sprite hides between 0.5 and 0.65 s, and CountTimer returns to 0.5.
        Assert.Equal(0.5f, show.CountTimer);
        Host.Run(298);
        // 299.65 s after the first magnet touch the star collider still exists; by 301.65 s it is
        // gone.
        Assert.True(sc);
        Host.Run(2);
        Assert.False(sc);
        spawn.SendMessage("OnBecameVisible");
        Host.Frame();
        // After the star collider is gone, one more visibility message leaves a single star.
        Assert.Single(Object.FindObjectsOfType<Stars>());
    }

    [Fact]
    public void BubblesDriftLeftAndPopOnTouchOrAfterTheirTime()
    {
        Collider2D car = Col(Car());
        // Five blank frames; 0.36 s after a touch the bubble must show frames[3].
        Sprite[] frames = Enumerable.Range(0, 5).Select(i => new Sprite()).ToArray();
        Bubble[] b = new Bubble[2];
        Host.Build(() =>
        {
            for (int i = 0; i < 2; i++)
            {
                b[i] = Make<Bubble>(typeof(Rigidbody2D), typeof(SpriteRenderer), typeof(CircleCollider2D));
                b[i].BubbleSprites = frames;
            }
        });
        Host.Frame();
        // Both bubbles start left of the origin and move left at 1 unit/s or faster.
        Assert.All(b, x => Assert.True(x.transform.position.x < 0 && x.GetComponent<Rigidbody2D>().velocity.x <= -1));
        b[0].SendMessage(TE, car);
        Host.Run(0.36f);
        Assert.Same(frames[3], b[0].GetComponent<SpriteRenderer>().sprite);
        Host.Run(0.2f);
        // The touched bubble is gone by 0.56 s and has played one pop.
        Assert.False(b[0]);
        Assert.Equal(1, World.Count("big_bubble_pop"));
        At(2.9f);
        Assert.True(b[1]);
        // The untouched bubble survives to absolute time 2.9 and pops on its own by 4.65.
        At(4.65f);
        Assert.False(b[1]);
        Assert.Equal(2, World.Count("big_bubble_pop"));
    }

    [Fact]
    public void RocksDropOneASecondAndShatterOnHit()
    {
        CardFigerMove car = Car();
        // A rock has no gravity and every collider set to trigger, with two pieces at local x −0.5
        // and 0.5 whose scale and fade tweens start disabled.
        GameObject rock = Host.Prefab("Prefab/Rock", r =>
        {
            r.AddComponent<Rigidbody2D>().gravityScale = 0;
            r.AddComponent<PolygonCollider2D>();
            r.AddComponent<DropStone>().StoneColliders = new[] { -0.5f, 0.5f }.Select(x =>
            {
                GameObject p = Level.Add("Piece", r.transform, null, typeof(PolygonCollider2D), typeof(Rigidbody2D), typeof(SpriteRenderer), typeof(TweenScale), typeof(TweenAlpha));
                p.transform.localPosition = new Vector3(x, 0, 0);
                p.GetComponent<Rigidbody2D>().gravityScale = 0;
                p.GetComponent<TweenScale>().to = Vector3.zero;
                p.GetComponent<TweenScale>().enabled = p.GetComponent<TweenAlpha>().enabled = false;
                return p.GetComponent<PolygonCollider2D>();
            }).ToArray();
            foreach (Collider2D c in r.GetComponentsInChildren<Collider2D>()) c.isTrigger = true;
        });
        DropStoneSpwan spawn = null;
        Host.Build(() =>
        {
            spawn = Make<DropStoneSpwan>();
            spawn.DropStone1Prefab = spawn.DropStone2Prefab = spawn.DropStone3Prefab = rock;
            Transform[] at = Points(5, 7, 9);
            spawn.Stone1Pos = at[0]; spawn.Stone2Pos = at[1]; spawn.Stone3Pos = at[2];
        });
        Host.Frame();
        spawn.SendMessage("OnBecameVisible");
        // The loop below expects the rocks to be released in the order of this array.
        DropStone[] rocks = Object.FindObjectsOfType<DropStone>();
        for (int i = 0; i < 4; i++)
        {
            // After i one-second steps the first i rocks have gravity 1 and the rest still 0; e.g.
            // at i = 2 the expected gravities are 1, 1, 0.
            Assert.Equal(Enumerable.Range(0, 3).Select(j => j < i ? 1f : 0f), rocks.Select(r => r.GetComponent<Rigidbody2D>().gravityScale));
            // A released rock's collider stops being a trigger at the same time.
            Assert.Equal(Enumerable.Range(0, 3).Select(j => j >= i), rocks.Select(r => Col(r).isTrigger));
            spawn.SendMessage("OnBecameVisible");
            Host.Run(1);
        }
        // The extra visibility messages do not spawn more rocks.
        Assert.Equal(3, Object.FindObjectsOfType<DropStone>().Length);
        // The first rock's pieces have moved outward past 0.5 and fall under gravity.
        Assert.All(rocks[0].StoneColliders, c => Assert.True(Mathf.Abs(c.transform.localPosition.x) > 0.5f && c.GetComponent<Rigidbody2D>().gravityScale == 1));

        rocks[0].SendMessage(CE, Hit(Level.Add("Ground", null, "Ground", typeof(BoxCollider2D)).transform));
        rocks[1].SendMessage(CE, Hit(car.FrontWheel.transform));
        rocks[2].SendMessage(CE, Hit(Add("Leaf", typeof(BoxCollider2D)).transform));
        // The ground, wheel and leaf hits together leave one rocks_hit_1 sound, and the rocks_hit
        // source plays at pitch 1.3.
        Assert.Equal(1.3f, Object.FindObjectsOfType<AudioSource>().Single(s => s.clip.name == "rocks_hit").pitch);
        Assert.Equal(1, World.Count("rocks_hit_1"));
        // The ground hit makes the pieces solid while the rock's own collider becomes a trigger;
        // the leaf hit leaves the pieces as triggers.
        Assert.True(rocks[0].StoneColliders.All(c => !c.isTrigger) && Col(rocks[0]).isTrigger && rocks[2].StoneColliders.All(c => c.isTrigger));
        Host.Run(1);
        // One second later the hit rock has lost its Rigidbody2D, and its pieces are about half
        // faded and half scaled.
        Assert.Null(rocks[0].GetComponent<Rigidbody2D>());
        Assert.Equal(0.5f, rocks[0].StoneColliders[0].GetComponent<SpriteRenderer>().color.a, 1);
        Assert.Equal(0.5f, rocks[0].StoneColliders[0].transform.localScale.x, 1);
        Host.Run(1);
        // After another second the ground-hit and wheel-hit rocks are gone; the leaf-hit rock
        // remains.
        Assert.True(rocks[0] == null && rocks[1] == null && rocks[2]);
    }

    [Fact]
    public void BridgePiecesCrackFallFadeAndGo()
    {
        CardFigerMove car = Car();
        Collider2D wheel = Col(car.FrontWheel.transform), body = Col(car);
        // Every bridge piece starts kinematic, with a box collider and a sprite.
        Rigidbody2D Piece(params Type[] t)
        {
            Rigidbody2D r = Make<Rigidbody2D>(t.Concat(new[] { typeof(BoxCollider2D), typeof(SpriteRenderer) }).ToArray());
            r.isKinematic = true;
            return r;
        }
        Rigidbody2D drop = null, broken = null;
        Rigidbody2D[] drops = null;
        Bridgepieces plank = null;
        DropAllBridgePieces all = null;
        Host.Build(() =>
        {
            drop = Piece();
            plank = Make<Bridgepieces>(typeof(BoxCollider2D));
            plank.DropBridgePieces = drop.gameObject;
            broken = Piece(typeof(BrokenBridge));
            // The middle entry is null; the two real pieces still have to fall at the checked
            // time.
            drops = new[] { Piece(typeof(BridgeShow)), null, Piece(typeof(BridgeShow)) };
            all = Make<DropAllBridgePieces>(typeof(BoxCollider2D));
            all.DropBridgePiecress = drops.Select(d => d ? d.gameObject : null).ToArray();
        });
        Func<Component, float> alpha = g => g.GetComponent<SpriteRenderer>().color.a;
        Host.Frame();
        plank.SendMessage(TE, wheel);
        plank.SendMessage(TE, wheel);
        // Two wheel enters lower the plank's drop piece by between 0.02 and 0.08.
        Assert.InRange(drop.transform.position.y, -0.08f, -0.02f);
        // The same wheel contact sets both wheel ground flags.
        Assert.True(BeWheelStayGround._instance.StayGround && BhWheelStayGround._instance.StayGround);
        broken.SendMessage(CE, new Collision2D(wheel));
        broken.SendMessage(CE, new Collision2D(body));
        all.SendMessage(TE, body);
        // The two hits on the broken piece and the body entering the drop-all trigger give two
        // crack sounds in total.
        Assert.Equal(2, World.Count("rock_crack"));
        At(0.9f);
        Assert.True(drop.isKinematic && alpha(drop) == 1);
        At(1.1f);
        // The drop piece is freed between 0.9 and 1.1 and has started to fade.
        Assert.False(drop.isKinematic);
        Assert.InRange(alpha(drop), 0.9f, 0.99f);
        Assert.True(broken.isKinematic && !Col(broken).isTrigger);
        At(1.6f);
        // The broken piece stays solid at 1.1, then falls and becomes a trigger by 1.6.
        Assert.False(broken.isKinematic);
        Assert.True(Col(broken).isTrigger);
        At(3.9f);
        Assert.True(drops[0].isKinematic && alpha(drops[0]) == 1);
        At(4.1f);
        // Both listed pieces fall between 3.9 and 4.1.
        Assert.False(drops[0].isKinematic || drops[2].isKinematic);
        Assert.InRange(alpha(drops[2]), 0.9f, 0.99f);
        Assert.True(broken);
        At(4.6f);
        // The broken piece is removed between 4.1 and 4.6.
        Assert.False(broken);
        Assert.True(drops[0] && all);
        At(6.1f);
        // The listed pieces and the drop-all object are gone by 6.1; the plank and its drop piece
        // last until 7.6.
        Assert.False(drops[0] || drops[2] || all);
        Assert.True(drop && plank);
        At(7.6f);
        Assert.False(drop || plank);
    }

    [Fact]
    public void BridgeSwitchesActOnTheCarOnly()
    {
        CardFigerMove car = Car();
        Rigidbody2D fall = null, circle = null, rail = null;
        Transform turn = null, pivot = null;
        Collider2D a = null, c = null, terrain = null;
        MonoBehaviour[] sw = null;
        Host.Build(() =>
        {
            fall = Make<Rigidbody2D>();
            circle = Make<Rigidbody2D>();
            fall.gravityScale = circle.gravityScale = 0;
            fall.angularDrag = 5;
            rail = Make<Rigidbody2D>();
            turn = Add("Turn").transform;
            pivot = Add("Pivot").transform;
            pivot.localEulerAngles = new Vector3(0, 0, 30);
            a = Make<BoxCollider2D>();
            c = Make<BoxCollider2D>();
            terrain = Make<PolygonCollider2D>();
            c.isTrigger = terrain.isTrigger = true;
            var become = Make<BridgeBeCome>(typeof(BoxCollider2D));
            var single = Make<SingleBridgeAngleControl>(typeof(BoxCollider2D));
            var circ = Make<CirCleBridgeControl>(typeof(BoxCollider2D));
            var x = Make<xuanzhuanBridgeColliderController>(typeof(BoxCollider2D));
            var ig = Make<IgnoreCarTough>(typeof(BoxCollider2D));
            var road = Make<RoadControl>(typeof(BoxCollider2D));
            become.BridgeBody = fall;
            single.CircleBridge = circle;
            single.Angle = 3;
            circ.CircleBridge = turn;
            x.xuanzhuanCenter = pivot;
            x.ChangeTriggerCollider = new[] { a };
            x.IsIgnoreCollide = road.IsFixed = true;
            ig.ChangeTriggerCollider = new[] { c };
            ig.Terrains = new[] { terrain.gameObject };
            road.Handrail = rail;
            sw = new MonoBehaviour[] { become, single, circ, x, ig, road };
        });
        Host.Frame();
        // The wheel goes first, so the "off" values checked in that pass are the starting ones.
        foreach (Collider2D other in new[] { Col(car.FrontWheel.transform), Col(car) })
        {
            bool on = other.tag == "Car";
            foreach (MonoBehaviour s in sw) s.SendMessage(TE, other);
            // Only the car tag acts: fall gets gravity 1 and drag 0, and circle gets gravity 1 and
            // drag 3 from Angle. A wheel leaves 0 and 5, and circle's drag at 0.05, the
            // Rigidbody2D default.
            Assert.Equal(on ? new[] { 1f, 0, 1, 3 } : new[] { 0f, 5, 0, 0.05f }, new[] { fall.gravityScale, fall.angularDrag, circle.gravityScale, circle.angularDrag });
            // The car turns "Turn" to 18° and resets "Pivot" from 30° to 0°.
            Assert.Equal(on ? 18 : 0, turn.localEulerAngles.z, 2);
            Assert.Equal(on ? 0 : 30, pivot.localEulerAngles.z, 2);
            Assert.Equal(new[] { on, !on, !on, on }, new[] { a.isTrigger, c.isTrigger, terrain.isTrigger, rail.fixedAngle });
        }
    }

    [Fact]
    public void RoadBlockIsShovedAlongTravelAndIgnoredAfterTwoHits()
    {
        CardFigerMove car = Car();
        // Ignoring layers 20 and 9 is set first; after one frame the block has cleared it.
        Physics2D.IgnoreLayerCollision(20, 9, true);
        RoadBlock block = null;
        Host.Build(() => (block = Make<RoadBlock>(typeof(Rigidbody2D), typeof(BoxCollider2D))).OwnLayer = 9);
        Host.Frame();
        Assert.False(Physics2D.GetIgnoreLayerCollision(20, 9));
        Rigidbody2D rb = block.GetComponent<Rigidbody2D>();
        float x = block.transform.position.x;
        block.SendMessage(CE, Hit(Level.Add("Ground", null, "Ground", typeof(BoxCollider2D)).transform));
        // A ground hit makes no sound.
        Assert.Equal(0, World.Count("car_falldown_hit"));
        car.CarBodyRigibody[0].velocity = new Vector2(5, 1);
        block.SendMessage(CE, Hit(car));
        // The body speed 5 becomes 13 with y kept; the later wheel speed −3 becomes −11. Both fit
        // adding 8 in the direction of travel, and each hit also moves the block 1 unit the same
        // way.
        Is(new Vector2(13, 1), rb.velocity);
        Assert.Equal(x + 1, block.transform.position.x, 3);
        // After one car hit the car layer 8 still collides with the block layer.
        Assert.False(Physics2D.GetIgnoreLayerCollision(8, 9));
        car.BehindWheel.GetComponent<Rigidbody2D>().velocity = new Vector2(-3, 0);
        block.SendMessage(CE, Hit(car.BehindWheel.transform));
        Is(new Vector2(-11, 0), rb.velocity);
        Assert.Equal(x, block.transform.position.x, 3);
        Assert.Equal(2, World.Count("car_falldown_hit"));
        // After the second hit there are two sounds, and layers 8, 20 and 14 all ignore layer 9.
        Assert.True(new[] { 8, 20, 14 }.All(l => Physics2D.GetIgnoreLayerCollision(l, 9)));
    }
}
