// The start: does the engine's part for one driving level and prints what the game's scripts did.
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Host.Reset();
        // Set before Level.Drive, which reads CarName to load the prefab "Prefab/Racer02" and to
        // name the car in the start record.
        PlayerPrefs.SetString("CarName", "Racer");
        PlayerPrefs.SetString("PlayerName", "Racerman");
        Host.LevelLoading += name => Console.WriteLine("scene loaded: " + name);
        Level.Drive("Level1", 1, true);
        GameObject pad = null;
        Host.Build(() =>
        {
            // A speed board with five child strips, wired to AddSpeed1 to AddSpeed5; only
            // AddSpeed1 is triggered later.
            pad = Level.Add("SpeedBoard", null, null, typeof(BoxCollider2D), typeof(addSpeedBoard));
            addSpeedBoard board = pad.GetComponent<addSpeedBoard>();
            GameObject[] strips = Enumerable.Range(1, 5).Select(i => Level.Add("AddSpeed" + i, pad.transform, null, typeof(BoxCollider2D))).ToArray();
            board.AddSpeed1 = strips[0]; board.AddSpeed2 = strips[1]; board.AddSpeed3 = strips[2]; board.AddSpeed4 = strips[3]; board.AddSpeed5 = strips[4];
            board.AddSppd = 10;
        });
        Host.Frame();
        CardFigerMove car = CardFigerMove._instance;
        Collider2D ground = Level.Add("Ground", null, "Ground", typeof(BoxCollider2D)).GetComponent<Collider2D>();
        // Level.Ground sends the collision stay to both wheels and ties wheel spin to body speed;
        // the drive loops below repeat it every frame, since nothing else supplies grip.
        Level.Ground(car, ground);
        Host.Frame();
        Console.WriteLine("car " + car.transform.parent.name + " at " + car.transform.position + ", driver sprite " + car.Player.GetComponent<SpriteRenderer>().sprite.name);

        // Points the UI pointer at the ground, not a button, before the finger goes down at three
        // quarters of the screen width, on the right half; Press then raises OnFingerDown on every
        // finger down detector, CarBody's included.
        UICamera.currentObject = ground.gameObject;
        TouchScreen.Press(0, new Vector2(Screen.width * 0.75f, Screen.height * 0.5f));
        Console.WriteLine("finger down on the right half");
        // Fifty frames with a report every tenth, so five reports.
        for (int i = 1; i <= 50; i++)
        {
            Host.Frame();
            Level.Ground(car, ground);
            if (i % 10 == 0) Report(car);
        }
        Console.WriteLine("front wheel enters the boost strip");
        pad.GetComponent<addSpeedBoard>().AddSpeed1.SendMessage("OnTriggerEnter2D", car.FrontWheel.GetComponent<Collider2D>());
        pad.SendMessage("OnCollisionStay2D", new Collision2D(car.FrontWheel.GetComponent<Collider2D>()));
        Host.Frame();
        Report(car);
        // Drives until CarBody passes x 60, where Level.Drive placed the finish; the car check
        // ends the loop if the car object is destroyed.
        while (car && car.transform.position.x < 60) { Host.Frame(); Level.Ground(car, ground); }
        Report(car);
        Console.WriteLine("the car crosses the finish line");
        GameObject.Find("Finish").SendMessage("OnTriggerEnter2D", car.GetComponent<Collider2D>());
        TouchScreen.Release(0);
        string level = Application.loadedLevelName;
        // Waits at most 300 frames for the loaded scene name to change.
        for (int i = 0; i < 300 && Application.loadedLevelName == level; i++) Host.Frame();
        Console.WriteLine("sounds started: " + string.Join(", ", UnityEngine.Object.FindObjectsOfType<AudioSource>().Select(s => s.clip.name)));
        Console.WriteLine("now in scene: " + Application.loadedLevelName);
    }

    static void Report(CardFigerMove car)
    {
        Console.WriteLine(string.Format("t={0:F1}s state {1}/{2} speed {3:F1} x {4:F1} front wheel spin {5:F0} deg/s",
            Time.time, car.NowCardSate, car.NOwCarMoveState, car.CarSpeed, car.transform.position.x,
            car.FrontWheel.GetComponent<Rigidbody2D>().angularVelocity));
    }
}
