// The host's part for a driving level: builds in code, as the level scene and the car prefab would
// hold them, the objects the game's scripts expect. Shared with the tests.
using System;
using UnityEngine;

public static class Level
{
    /// <summary>A new GameObject with the given components, under parent, tagged.</summary>
    public static GameObject Add(string name, Transform parent, string tag, params Type[] components)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.parent = parent;
        if (tag != null) go.tag = tag;
        foreach (Type t in components) go.AddComponent(t);
        return go;
    }

    /// <summary>
    /// The car prefab "Prefab/&lt;name&gt;": CarBody (tag Car) with CardFigerMove and the finger
    /// detectors, a ToughCollider to tap, two wheels (tag Wheel) with their ground scripts and
    /// FloatingObject (kept only in scene 2), the driver PlayerBody with ChangePlayerBody, fire
    /// sprites and brake smoke.
    /// </summary>
    public static GameObject CarPrefab(string name, int id)
    {
        return Host.Prefab("Prefab/" + name, root =>
        {
            GameObject body = Add("CarBody", root.transform, "Car", typeof(Rigidbody2D), typeof(BoxCollider2D),
                typeof(CardFigerMove), typeof(FingerDownDetector), typeof(FingerUpDetector));
            Add("ToughCollider", body.transform, "ToughCollider", typeof(BoxCollider2D));
            GameObject front = Add("FrontWheel", body.transform, "Wheel", typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(BeWheelStayGround), typeof(FloatingObject));
            GameObject behind = Add("BehindWheel", body.transform, "Wheel", typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(BhWheelStayGround), typeof(FloatingObject));
            front.transform.localPosition = new Vector3(1, -0.5f, 0);
            behind.transform.localPosition = new Vector3(-1, -0.5f, 0);
            GameObject player = Add("PlayerBody", body.transform, "Player", typeof(Rigidbody2D), typeof(SpriteRenderer), typeof(ChangePlayerBody));
            Add("head", player.transform, null, typeof(SpriteRenderer));
            Add("arm", player.transform, null, typeof(SpriteRenderer));
            CardFigerMove car = body.GetComponent<CardFigerMove>();
            car.id = id;
            car.MinUpForceNumber = 5;
            car.Carboody = new[] { body };
            car.CarBodyRigibody = new[] { body.GetComponent<Rigidbody2D>() };
            car.MassCenter = new[] { Add("MassCenter", body.transform, null).transform };
            car.wheels = new[] { front, behind };
            car.FrontWheel = front;
            car.BehindWheel = behind;
            car.Player = player;
            car.ForwardFireAnimation = Add("ForwardFire", body.transform, null, typeof(SpriteRenderer));
            car.BackFireAnimation = Add("BackFire", body.transform, null, typeof(SpriteRenderer));
            car.DragCarParticBehind = Add("SmokeBehind", body.transform, null, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
            car.DragCarParticleBefore = Add("SmokeBefore", body.transform, null, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
        });
    }

    /// <summary>
    /// A driving level as SelectScene leaves it: the car prefab preloaded, a camera following
    /// CarBody, the level's start controller (its trigger is the finish line) and, when not free,
    /// the trial lock. Returns the start controller.
    /// </summary>
    public static CarGameStartController Drive(string scene, int sceneId, bool free)
    {
        App.MgrData._CarPrefab = CarPrefab(PlayerPrefs.GetString("CarName") + "02", App.MgrData.id);
        CarGameStartController start = null;
        Host.Scene(scene, () =>
        {
            GameObject cam = Add("Main Camera", null, "MainCamera", typeof(Camera), typeof(CamereaTest));
            cam.transform.position = new Vector3(3, 2, -10);
            cam.GetComponent<CamereaTest>().leftPos = -100;
            GameObject finish = Add("Finish", null, null, typeof(BoxCollider2D), typeof(CarGameStartController), typeof(MS_Exp));
            finish.GetComponent<BoxCollider2D>().isTrigger = true;
            finish.transform.position = new Vector3(60, 0, 0);
            finish.GetComponent<MS_Exp>()._IsFree = free;
            start = finish.GetComponent<CarGameStartController>();
            start.Sceneid = sceneId;
            start.record = new[] { new CarPosRecord { Carname = PlayerPrefs.GetString("CarName"), Carpos = new Vector3(0, 1, 0) } };
        });
        return start;
    }

    /// <summary>
    /// Both wheels on the ground: delivers their collision stay with it, and the ground's grip (the
    /// part of the physics the plain engine leaves to the host): a wheel spinning faster than the
    /// car drives the body, up to its Maxspeed, then rolls at the body's speed.
    /// </summary>
    public static void Ground(CardFigerMove car, Collider2D ground)
    {
        Rigidbody2D body = car.CarBodyRigibody[0];
        foreach (GameObject wheel in car.wheels)
        {
            wheel.SendMessage("OnCollisionStay2D", new Collision2D(ground));
            Rigidbody2D spin = wheel.GetComponent<Rigidbody2D>();
            float radius = wheel.GetComponent<CircleCollider2D>().radius;
            float roll = Mathf.Clamp(-spin.angularVelocity * Mathf.Deg2Rad * radius, -car.Maxspeed, car.Maxspeed);
            if (Mathf.Abs(roll) > Mathf.Abs(body.velocity.x)) body.velocity = new Vector2(roll, body.velocity.y);
            if (!spin.fixedAngle) spin.angularVelocity = -body.velocity.x / radius * Mathf.Rad2Deg;
        }
    }
}
