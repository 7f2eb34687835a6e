/*
 * Loads a driving level, takes the car from CardFigerMove._instance, optionally gives it a second
 * body, and adds a ground and the props under test. The tests then deliver contacts by sending
 * trigger and collision messages straight to the props, set velocities by hand, and advance time
 * with Host.Frame and Host.Run. The checks cover body velocities, the car's state fields, drag,
 * gravityScale, joint and spring values, collider flags and counts from World.Count. Each test
 * gets a fresh world from the constructor.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Xunit.Assert;

public class BoostAndLaunchTests
{
    public BoostAndLaunchTests() { World.New(); }

    CardFigerMove car;
    Collider2D ground;
    /// <summary>
    /// The front body of the car. For two-body cars index 1 is the rear body that Drive adds.
    /// </summary>
    Rigidbody2D Rb { get { return car.CarBodyRigibody[0]; } }
    Collider2D Body { get { return car.GetComponent<Collider2D>(); } }
    Collider2D Wheel { get { return car.FrontWheel.GetComponent<Collider2D>(); } }

    static GameObject Add(string name, GameObject parent, params Type[] types)
    {
        // A null parent makes a top-level object.
        return Level.Add(name, parent ? parent.transform : null, null, types);
    }

    // The level with its car (a second body "CarBodyBehing" for two-body cars), a ground, then the props.
    void Drive(Action build, bool two = false)
    {
        Level.Drive("Level1", 1, true);
        car = CardFigerMove._instance;
        if (two)
        {
            // The rear body is a sibling of the car tagged Car. The three arrays are rebuilt with
            // two entries each so that code looping over them sees both bodies, and the
            // mass-centre array reuses the car's own entry.
            GameObject b = Level.Add("CarBodyBehing", car.transform.parent, "Car", typeof(Rigidbody2D), typeof(BoxCollider2D));
            car.Carboody = new[] { car.gameObject, b };
            car.CarBodyRigibody = new[] { Rb, b.GetComponent<Rigidbody2D>() };
            car.MassCenter = new[] { car.MassCenter[0], b.transform };
        }
        // The ground is tagged Ground and built together with the props. The frame after it lets
        // their start-up run before a test sends anything.
        Host.Build(() => { ground = Level.Add("Ground", null, "Ground", typeof(BoxCollider2D)).GetComponent<Collider2D>(); build(); });
        UICamera.currentObject = ground.gameObject;
        Host.Frame();
    }

    /// <summary>
    /// Gives every body in CarBodyRigibody the same velocity, so both bodies on a two-body car.
    /// Wheels are not touched.
    /// </summary>
    void Speed(float x, float y = 0) { foreach (Rigidbody2D r in car.CarBodyRigibody) r.velocity = new Vector2(x, y); }

    // A prop named after its script, with a collider.
    static T Prop<T>(GameObject parent = null) where T : Component
    {
        // The collider is added before the script, and the object is named after the script type.
        return Add(typeof(T).Name, parent, typeof(BoxCollider2D), typeof(T)).GetComponent<T>();
    }

    /// <summary>
    /// Takes a GameObject or any Component and sends to the object. Enter passes the collider as a
    /// trigger contact; Hit wraps it in a Collision2D, as the host does for real contacts.
    /// </summary>
    static void Send(object o, string m, object a) { (o as GameObject ?? ((Component)o).gameObject).SendMessage(m, a); }
    static void Enter(object o, Collider2D c) { Send(o, "OnTriggerEnter2D", c); }
    static void Hit(object o, Collider2D c) { Send(o, "OnCollisionEnter2D", new Collision2D(c)); }

    /// <summary>
    /// Allows 0.001 of distance, since positions built from rotations rarely match exactly.
    /// </summary>
    static void Near(Vector3 a, Vector3 b) { True(Vector3.Distance(a, b) < 1e-3f, a + " != " + b); }

    [Fact]
    public void BoostPadsAddSpeedInTravelDirectionAndHoldAddSpeedState()
    {
        addSpeedBoard board = null; SingleAddSpeed single = null; SpeedBoardAddSpeed strip = null;
        Drive(() =>
        {
            board = Prop<addSpeedBoard>();
            GameObject[] s = Enumerable.Range(0, 8).Select(i => Add("AddSpeed" + i, board.gameObject, typeof(BoxCollider2D))).ToArray();
            board.AddSpeed1 = s[0]; board.AddSpeed2 = s[1]; board.AddSpeed3 = s[2]; board.AddSpeed4 = s[3]; board.AddSpeed5 = s[4];
            single = Prop<SingleAddSpeed>();
            single.AddSpeed1 = s[5]; single.AddSpeed2 = s[6]; single.AddSpeed3 = s[7]; single.AddSppd = 4;
            strip = Prop<SpeedBoardAddSpeed>();
        }, true);
        Rigidbody2D behind = car.CarBodyRigibody[1];
        // Both bodies move at (5, 1), then the rear one is stopped. After the pad both are
        // expected at (8, 1): the front gets +3 in x, and the rear is not expected at its own 0 +
        // 3.
        Speed(5, 1); behind.velocity = Vector2.zero;
        Enter(board.AddSpeed5, Wheel);
        All(car.CarBodyRigibody, r => Equal(new Vector2(8, 1), r.velocity));
        Equal(1, World.Count("cartoon_auto1"));
        // The single pad with AddSppd 4 adds along the travel direction: -5 becomes -9.
        Speed(-5);
        Enter(single.AddSpeed2, Wheel);
        All(car.CarBodyRigibody, r => Equal(-9, r.velocity.x));
        // The strip adds 3 (4 becomes 7). cartoon_auto1 is still counted only once after the other
        // two pads.
        Speed(4);
        Enter(strip, Wheel);
        All(car.CarBodyRigibody, r => Equal(7, r.velocity.x));
        Equal(1, World.Count("cartoon_auto1"));

        // Contact with the car body leaves the state Normal, and a wheel contact does not override
        // Rocking. Only at speed 32 with a wheel on the board does the state switch to AddSpeed.
        Send(board, "OnCollisionStay2D", new Collision2D(Body));
        Equal(CarState.Normal, car.NowCardSate);
        car.NowCardSate = CarState.Rocking;
        Send(single, "OnCollisionStay2D", new Collision2D(Wheel));
        Equal(CarState.Rocking, car.NowCardSate);
        car.NowCardSate = CarState.Normal;
        Speed(32);
        Enter(board.AddSpeed3, Wheel);
        Send(board, "OnCollisionStay2D", new Collision2D(Wheel));
        Equal(CarState.AddSpeed, car.NowCardSate);
        // After a frame the speed is expected at 35 (32 + 3) with the boost drag applied. The
        // state holds for 1.9 s, is Normal by 2.1 s, and the drag returns to 0.
        Host.Frame();
        Equal(35, Rb.velocity.x, 3);
        Equal(car.CarAddSpeedDraf, Rb.drag);
        Host.Run(1.9f);
        Equal(CarState.AddSpeed, car.NowCardSate);
        Host.Run(0.2f);
        Equal(CarState.Normal, car.NowCardSate);
        Equal(0, Rb.drag);
    }

    [Fact]
    public void RocketShownThenPushesCarWithFlamesForTwoSeconds()
    {
        GameObject rocket = null; RightRocketShow show = null;
        Drive(() =>
        {
            rocket = Prop<Rocket>().gameObject;
            rocket.GetComponent<Rocket>().ForceNumber = 10;
            rocket.SetActive(false);
            show = Prop<RightRocketShow>();
            show.RightRocket = rocket;
        });
        // Touching the shower turns the hidden rocket on. A frame passes before the rocket is
        // touched.
        Enter(show, Body);
        True(rocket.activeSelf);
        Host.Frame();
        // With ForceNumber 10 the body goes from 2 to 12, and each wheel is expected at 4.
        Speed(2);
        Enter(rocket, Body);
        Equal(CarState.Rocking, car.NowCardSate);
        Equal(1, World.Count("gas_release"));
        Equal(12, Rb.velocity.x, 3);
        All(car.wheels, w => Equal(4, w.GetComponent<Rigidbody2D>().velocity.x, 3));
        // By 1.5 s the rocket is destroyed (a destroyed object compares equal to null). Only the
        // forward flame shows, at full scale, and the wheels are not on the ground.
        Host.Run(1.5f);
        True(rocket == null);
        True(car.ForwardFireAnimation.activeSelf);
        False(car.BackFireAnimation.activeSelf);
        Equal(1, car.ForwardFireAnimation.transform.localScale.x, 3);
        False(BeWheelStayGround._instance.StayGround);
        // By 1.8 s the flame is shrinking but the car still rocks. By 2.1 s the state is Normal
        // and the flame is off.
        Host.Run(0.3f);
        True(car.ForwardFireAnimation.transform.localScale.x < 1);
        Equal(CarState.Rocking, car.NowCardSate);
        Host.Run(0.3f);
        Equal(CarState.Normal, car.NowCardSate);
        False(car.ForwardFireAnimation.activeSelf);
    }

    [Fact]
    public void RocketHalvedForTwoBodiesBackwardAndNoWheelPushOffGround()
    {
        Rocket r = null;
        Drive(() => { r = Prop<Rocket>(); r.ForceNumber = 10; r.IsGroundRocket = false; }, true);
        // On a two-body car the force of 10 is expected halved and applied backwards: -1 - 5 = -6
        // for both bodies. With IsGroundRocket false the wheels are left at 0.
        Speed(-1);
        Enter(r, Body);
        All(car.CarBodyRigibody, b => Equal(-6, b.velocity.x, 3));
        All(car.wheels, w => Equal(0, w.GetComponent<Rigidbody2D>().velocity.x));
    }

    [Fact]
    public void LoopBoostEntryExitGravityAndGate()
    {
        GameObject ring = null; RockAddSpeed rock = null; RingGravityControl grav = null; CircleRingControl gate = null;
        Drive(() =>
        {
            GameObject loop = Add("Loop", null);
            ring = Prop<CarRingController>(loop).gameObject;
            rock = Prop<RockAddSpeed>(loop);
            rock.RingLeftShow = ring;
            grav = Prop<RingGravityControl>(loop);
            gate = Prop<CircleRingControl>(loop);
            gate.CircleJoint2D = gate.gameObject.AddComponent<HingeJoint2D>();
            gate.CircleRingRigibody = gate.gameObject.AddComponent<Rigidbody2D>();
            gate.CircleRingRigibody.fixedAngle = true;
        });
        // Entering the boost switches the state, moves the ring to (-4.25, -4.82) and hides the
        // boost. One frame later the car is in ring mode at RingSpeed.
        Enter(rock, Body);
        Equal(CarState.AddRightRingSpeed, car.NowCardSate);
        Equal(1, World.Count("car_accelerate"));
        Near(new Vector3(-4.25f, -4.82f, 0), ring.transform.localPosition);
        False(rock.gameObject.activeSelf);
        Host.Frame();
        True(car.IsRing);
        Equal(car.RingSpeed, Rb.velocity.x);
        // The first ring entry starts the loop: state Ring, forward, and gravity off on both the
        // body and the Player.
        Enter(ring, Body);
        Equal(CarState.Ring, car.NowCardSate);
        True(car.RingForward && car.IsRing);
        Equal(0, Rb.gravityScale);
        Equal(0, car.Player.GetComponent<Rigidbody2D>().gravityScale);
        Host.Run(0.2f);
        // After 0.2 s and a touch, a second ring entry ends the loop. Gravity comes back, and the
        // ring moves to (1.28, 2.86) turned to 330 degrees.
        TouchScreen.Press(0, new Vector2(1000, 300));
        Enter(ring, Body);
        Equal(CarState.Normal, car.NowCardSate);
        Equal(1, Rb.gravityScale);
        Near(new Vector3(1.28f, 2.86f, 0), ring.transform.localPosition);
        Equal(330, ring.transform.localEulerAngles.z, 2);
        // IsRing is cleared between 0.4 s and 0.6 s after the exit, and control returns moving
        // right.
        Host.Run(0.4f);
        True(car.IsRing);
        Host.Run(0.2f);
        False(car.IsRing);
        True(car.IsControl && car.Right);

        // The gate's hinge body starts locked. The stub hinge motor turns only while that body's
        // fixedAngle is false.
        Rigidbody2D gateBody = gate.CircleRingRigibody;
        Enter(grav, Body);
        Enter(gate, Body);
        Equal(0, Rb.gravityScale);
        Equal(-120.5f, gate.CircleJoint2D.limits.max);
        False(gateBody.fixedAngle);
        // The first pass turns gravity off, sets the gate's upper limit to -120.5 and unlocks it;
        // it is locked again within a second. The second pass restores gravity, sets the limit to
        // 0 and unlocks it.
        Host.Run(1);
        True(gateBody.fixedAngle);
        Enter(grav, Body);
        Enter(gate, Body);
        Equal(1, Rb.gravityScale);
        Equal(0, gate.CircleJoint2D.limits.max);
        False(gateBody.fixedAngle);
    }

    [Fact]
    public void MirroredLoopRunsLeft()
    {
        GameObject ring = null; LeftRockAddSpeed rock = null;
        Drive(() =>
        {
            ring = Prop<CarRingControllerRight>().gameObject;
            rock = Prop<LeftRockAddSpeed>();
            rock.RingRightShow = ring;
        });
        // Mirror of the right loop: the ring moves to (-20.17, -5.37) and the car then runs at
        // -RingSpeed.
        Enter(rock, Body);
        Equal(CarState.AddLeftRingSpeed, car.NowCardSate);
        Equal(1, World.Count("car_accelerate"));
        Near(new Vector3(-16.44f, -5.37f, 0), ring.transform.localPosition);
        False(rock.gameObject.activeSelf);
        Host.Frame();
        Equal(-car.RingSpeed, Rb.velocity.x);
        Enter(ring, Body);
        Equal(CarState.Ring, car.NowCardSate);
        False(car.RingForward);
        True(car.IsRing);
        Equal(0, Rb.gravityScale);
        // Here a single ring entry starts the loop and the next one ends it without a touch. The
        // ring moves to (-20.17, 1.89) at 300 degrees.
        Enter(ring, Body);
        Equal(CarState.Normal, car.NowCardSate);
        Equal(1, Rb.gravityScale);
        Near(new Vector3(-20.17f, 1.89f, 0), ring.transform.localPosition);
        Equal(300, ring.transform.localEulerAngles.z, 2);
        // Within 0.5 s both ring mode and control are off, unlike the right loop.
        Host.Run(0.5f);
        False(car.IsRing || car.IsControl);
    }

    [Fact]
    public void SpringEnterSoftensJointInSpeedRangeThenRestores()
    {
        SpringJoint2D normal = null, room = null;
        SpringEnter ns = null, rs = null;
        Drive(() =>
        {
            ns = Prop<SpringEnter>();
            rs = Prop<SpringEnter>();
            rs.springType = SpringType.RoomSpring;
            foreach (SpringEnter s in new[] { ns, rs })
                s.SpringBoardDown = Add("SpringBoardDown", s.gameObject, typeof(BoxCollider2D), typeof(SpringJoint2D));
            normal = ns.GetComponentInChildren<SpringJoint2D>(); room = rs.GetComponentInChildren<SpringJoint2D>();
            normal.frequency = room.frequency = 6;
        });
        // Both the body and the wheels count as on the ground. At speed 20 the spring keeps its
        // frequency of 6.
        Level.Ground(car, ground);
        Speed(20);
        Send(ns, "OnTriggerStay2D", Body);
        Equal(6, normal.frequency);
        // Moving at -8 the normal spring drops to 0.5. It holds past 0.9 s and is back to 6 by 1.1
        // s.
        Speed(-8);
        Send(ns, "OnTriggerStay2D", Body);
        Equal(0.5f, normal.frequency);
        Host.Run(0.9f);
        Equal(0.5f, normal.frequency);
        Host.Run(0.2f);
        Equal(6, normal.frequency);
        // With every wheel off the ground the same contact gives 3 instead of 0.5.
        foreach (GameObject w in car.wheels) Send(w, "OnCollisionExit2D", new Collision2D(ground));
        Send(ns, "OnTriggerStay2D", Body);
        Equal(3, normal.frequency);
        Host.Run(0.5f);
        // Grounded again 0.5 s later, the contact gives 0.5, still held after another 0.6 s.
        Level.Ground(car, ground);
        Send(ns, "OnTriggerStay2D", Body);
        Equal(0.5f, normal.frequency);
        Host.Run(0.6f);
        Equal(0.5f, normal.frequency);

        // The room spring reacts to entry instead of staying contact: 0.5 at speed +8 (back to 6
        // by 1.1 s) and 4 at speed -8.
        Speed(8);
        Enter(rs, Body);
        Equal(0.5f, room.frequency);
        Host.Run(1.1f);
        Equal(6, room.frequency);
        Speed(-8);
        Enter(rs, Body);
        Equal(4, room.frequency);
    }

    [Fact]
    public void SpringBoardLaunchesLevelLandingThenTapFliesAtSkySpeed()
    {
        NewSpringBoard nb = null; GameObject bridge = null, bottom = null; SpringBoardCollider pad = null;
        Drive(() =>
        {
            nb = Add("SpringBoard", null, typeof(NewSpringBoard)).GetComponent<NewSpringBoard>();
            bridge = Add("SpringBoardUp", nb.gameObject, typeof(Rigidbody2D), typeof(BoxCollider2D));
            bottom = Add("SpringBoardDown", nb.gameObject, typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(SpringJoint2D));
            bottom.transform.position = new Vector3(0, -2, 0);
            nb.Bridge = bridge.transform; nb.Bottom = bottom.transform;
            nb._leftSprings = Enumerable.Range(0, 4).Select(i => Add("L" + i, nb.gameObject).transform).ToArray();
            nb._RightSprings = Enumerable.Range(0, 4).Select(i => Add("R" + i, nb.gameObject).transform).ToArray();
            foreach (Transform t in nb._leftSprings) t.position = new Vector3(-2, 0, 0);
            nb.Left = -5; nb.Right = 5;
            pad = Prop<SpringBoardCollider>();
            pad.xSpeed = 7; pad.YSpeed = 9;
        });
        SpringJoint2D joint = bottom.GetComponent<SpringJoint2D>();
        // The bridge sits 0.5 below the board and the bottom at y -2. After one frame the first
        // left spring is expected at (-2, -1.035) turned to 350 degrees.
        bridge.transform.localPosition = new Vector3(0, -0.5f, 0);
        Host.Frame();
        Near(new Vector3(-2, -1.035f, 0), nb._leftSprings[0].position);
        Equal(350, nb._leftSprings[0].eulerAngles.z, 2);

        Send(bridge, "OnCollisionStay2D", new Collision2D(Wheel));
        foreach (GameObject w in car.wheels) { Rigidbody2D r = w.GetComponent<Rigidbody2D>(); r.fixedAngle = false; r.velocity = new Vector2(0, -5); }
        Rb.transform.rotation = Quaternion.Euler(0, 0, -2); // a level landing, read as 358 degrees
        // The bottom hitting the bridge while a wheel stays on it locks the wheels, stiffens the
        // joint to 8, disables the bottom's collider, counts spring_boing and sets _AddForce.y to
        // 900.
        Hit(bridge, bottom.GetComponent<Collider2D>());
        Host.Frame();
        All(car.wheels, w => True(w.GetComponent<Rigidbody2D>().fixedAngle));
        Equal(8, joint.frequency);
        False(bottom.GetComponent<Collider2D>().enabled);
        Equal(1, World.Count("spring_boing"));
        Equal(900, nb._AddForce.y);
        // By 0.4 s the car rises with state Normal, and by 0.6 s it is CanMoveSky. The bottom
        // collider comes back between 0.6 s and 1.0 s.
        Host.Run(0.4f);
        True(Rb.velocity.y > 0);
        Equal(CarState.Normal, car.NowCardSate);
        Host.Run(0.2f);
        Equal(CarState.CanMoveSky, car.NowCardSate);
        False(bottom.GetComponent<Collider2D>().enabled);
        Host.Run(0.4f);
        True(bottom.GetComponent<Collider2D>().enabled);
        // A tap in the sky state sets x to SkySpeed and returns the state to Normal.
        TouchScreen.Press(0, new Vector2(1000, 300));
        Equal(car.SkySpeed, Rb.velocity.x);
        Equal(CarState.Normal, car.NowCardSate);

        // The pad replaces the velocity outright with (xSpeed, YSpeed) = (7, 9).
        Hit(pad, Wheel);
        Equal(new Vector2(7, 9), Rb.velocity);
    }

    [Fact]
    public void GateCannonStopsTurnsFiresAndClosesBothWays()
    {
        Barrer b = null; Collider2D lc = null, rc = null; LeftToBarrer ltb = null;
        Drive(() =>
        {
            b = Add("Barrer", null, typeof(Barrer)).GetComponent<Barrer>();
            b.LeftBarrerTr = Add("Left", b.gameObject, typeof(TweenRotation)).GetComponent<TweenRotation>();
            b.RightBarrerTr = Add("Right", b.gameObject, typeof(TweenRotation)).GetComponent<TweenRotation>();
            foreach (TweenRotation t in new[] { b.LeftBarrerTr, b.RightBarrerTr }) { t.enabled = false; t.duration = 0.5f; t.to = new Vector3(0, 0, 90); }
            b.LeftBarrerRightCollider = Add("LC", b.LeftBarrerTr.gameObject, typeof(BoxCollider2D));
            b.RightBarrerLeftCollider = Add("RC", b.RightBarrerTr.gameObject, typeof(BoxCollider2D));
            lc = b.LeftBarrerRightCollider.GetComponent<Collider2D>(); rc = b.RightBarrerLeftCollider.GetComponent<Collider2D>();
            rc.isTrigger = true;
            ltb = Prop<LeftToBarrer>();
            ltb.LeftBarrerCollider = lc; ltb.RightBarrerCollider = rc;
        });
        // The car hits the left gate at speed 10 while the screen is held. It is stopped, loses
        // control and counts one cannon_rotate.
        Speed(10);
        TouchScreen.Press(0, new Vector2(1000, 300));
        Hit(lc, Body);
        Equal(0, Rb.velocity.x);
        Equal(CarMoveState.LoseControl, car.NOwCarMoveState);
        Equal(1, World.Count("cannon_rotate"));
        // The tween runs 0.5 s to 90 degrees, so at 0.4 s it is still short. The shot comes
        // between 0.4 s and 0.6 s at b.Speed, and the left collider becomes a trigger.
        Host.Run(0.4f);
        InRange(b.LeftBarrerTr.transform.localEulerAngles.z, 60, 89);
        Equal(0, World.Count("bow_fire"));
        Host.Run(0.2f);
        Equal(1, World.Count("bow_fire"));
        Equal(b.Speed, Rb.velocity.x);
        True(lc.isTrigger);
        // Leaving the right collider closes the gate: by 0.7 s a second cannon_rotate, the right
        // barrier back at 0, its collider solid, and the car normal, in control and heading right.
        Send(rc, "OnTriggerExit2D", Body);
        Host.Run(0.7f);
        Equal(2, World.Count("cannon_rotate"));
        Equal(0, b.RightBarrerTr.transform.localEulerAngles.z, 2);
        False(rc.isTrigger);
        Equal(CarState.Normal, car.NowCardSate);
        Equal(CarMoveState.NormalMove, car.NOwCarMoveState);
        True(car.IsControl && car.Right);

        // With the touch released, a hit on the right gate fires the car left at -b.Speed in
        // BarrerState. Leaving the left collider later makes it solid again.
        TouchScreen.Release(0);
        Hit(rc, Body);
        Host.Run(0.6f);
        Equal(-b.Speed, Rb.velocity.x);
        Equal(CarMoveState.BarrerState, car.NOwCarMoveState);
        True(rc.isTrigger);
        Send(lc, "OnTriggerExit2D", Body);
        Host.Run(0.7f);
        False(lc.isTrigger);
        Equal(CarState.Normal, car.NowCardSate);
        // Entering LeftToBarrer makes the left collider a trigger and the right one solid.
        Enter(ltb, Body);
        True(lc.isTrigger && !rc.isTrigger);
    }

    AddCarForce Cannon(bool two)
    {
        AddCarForce c = null;
        Drive(() =>
        {
            // The barrel's hinge body starts locked, and CarRigiBody gets one empty slot. On a
            // two-body car the rear body hits before the front one.
            GameObject b = Add("Barrel", null, typeof(Rigidbody2D), typeof(HingeJoint2D));
            c = Prop<AddCarForce>(b);
            c.LeftJoint = b.GetComponent<HingeJoint2D>(); c.LeftBarrerRigibody = b.GetComponent<Rigidbody2D>();
            c.LeftBarrerRigibody.fixedAngle = true;
            c.CarRigiBody = new Rigidbody2D[1];
        }, two);
        Speed(6);
        if (two) Hit(c, car.Carboody[1].GetComponent<Collider2D>());
        Hit(c, Body);
        return c;
    }

    [Fact]
    public void BarrelCannonHoldsCarTurnsFiresAndTurnsBack()
    {
        AddCarForce c = Cannon(false);
        HingeJoint2D h = c.LeftJoint;
        // The hit disables the car script, sets drag to 100 and stops the body.
        False(car.enabled);
        Equal(100, Rb.drag);
        Equal(Vector2.zero, Rb.velocity);
        // After 0.5 s the hinge is at 10 degrees, which in the stub means the barrel was unlocked
        // while turning. The shot comes between 0.5 s and 0.7 s at 2200, after which the barrel is
        // locked and its collider is a trigger.
        Host.Run(0.5f);
        Equal(10, h.jointAngle, 2);
        Equal(1, World.Count("cannon_rotate"));
        Equal(0, World.Count("bow_fire"));
        Host.Run(0.2f);
        Equal(1, World.Count("bow_fire"));
        Equal(2200, Rb.velocity.x, 2);
        True(c.GetComponent<Collider2D>().isTrigger && c.LeftBarrerRigibody.fixedAngle);
        float angle = h.jointAngle;
        // A first exit leaves the angle and speed unchanged. The second exit stops the car, and
        // within 0.3 s the barrel turns back by more than a degree, counts a second cannon_rotate,
        // turns solid and re-enables the car.
        Send(c, "OnTriggerExit2D", Body);
        Host.Frame();
        Equal(angle, h.jointAngle);
        Equal(2200, Rb.velocity.x, 2);
        Send(c, "OnTriggerExit2D", Body);
        Equal(Vector2.zero, Rb.velocity);
        Host.Run(0.3f);
        True(h.jointAngle < angle - 1);
        Equal(2, World.Count("cannon_rotate"));
        False(c.GetComponent<Collider2D>().isTrigger);
        True(car.enabled);
    }

    /// <summary>
    /// The launch speed depends on the car: 1375 for both bodies of a two-body car, 2475 for a car
    /// under a root named GolfCar. The single-body test above, with its root left unrenamed,
    /// expects 2200.
    /// </summary>
    [Theory, InlineData(true, "Two", 1375), InlineData(false, "GolfCar", 2475)]
    public void CannonImpulseByCarKind(bool two, string root, float vx)
    {
        Cannon(two);
        // The rename happens after the hit but before the shot at about 0.6 s, so it changes only
        // the launch.
        car.transform.parent.name = root;
        Host.Run(0.7f);
        All(car.CarBodyRigibody, r => Equal(vx, r.velocity.x, 2));
    }
}
