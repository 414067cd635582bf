using System;
using System.Linq;
using System.Reflection;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the game as the example host does: its scenes, its console commands and frames.
public static class Play
{
    // A fresh process: a new engine world, the game's and plugins' statics cleared, then the splash.
    public static void Start(bool editor = false, string prefsFile = null, int frames = 70)
    {
        Engine.Reset();
        foreach (Type type in new[] { typeof(Car).Assembly, typeof(AdMob).Assembly }.SelectMany(a => a.GetTypes()).Where(t => !t.ContainsGenericParameters))
            foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where(f => !f.IsLiteral && !f.IsInitOnly))
                f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
        UnityEngine.Random.InitState(1);
        Engine.Editor = editor;
        if (prefsFile != null) PlayerPrefs.UseFile(prefsFile);
        Scenes.Register();
        Engine.Start();
        Run("wait " + frames);
    }

    // Runs console commands; no script may have thrown or logged an error.
    public static void Run(params string[] commands)
    {
        foreach (string command in commands) Commands.Run(command);
        Assert.DoesNotContain(Engine.Log, entry => entry.StartsWith("Error"));
    }

    public static void Race(string type, string time = "Day")
    {
        Run("click Play", "click Race", "click " + type, "click " + time);
    }

    public static bool Shows(string text) { return Engine.Drawn.Any(d => d.Text == text); }
    public static bool Logged(string text) { return Engine.Log.Any(entry => entry.Contains(text)); }
    public static Car Player { get { return Car.PlayerInstance; } }
    public static T Find<T>() { return Engine.objects.SelectMany(o => o.GetComponents<T>()).First(); }

    // A traffic car placed in the race, with the given controller.
    public static Car Spawn(Vector3 position, CarControlType control = CarControlType.None)
    {
        Car car = UnityEngine.Object.Instantiate(Track.Instance.TrafficCarPrefabs[0], position, Quaternion.identity).GetComponent<Car>();
        car.Control = control;
        return car;
    }

    // Sends a car with no controller into the back of the player at the given speed.
    public static void RamPlayer(float speed)
    {
        Car van = Spawn(Player.transform.position - Vector3.forward * 4.4f);
        van.MaximumSpeed = 1000;
        van.rigidbody.velocity = Player.rigidbody.velocity + Vector3.forward * speed;
    }

    // Taps, or holds for some frames, the centre of the first drawn control whose image is named so.
    public static void Tap(string image, string command = "tap", int frames = 0)
    {
        Rect r = Engine.Drawn.First(d => d.Image == image).Rect;
        Run(command + " " + (r.x + r.width / 2) + " " + (r.y + r.height / 2) + " " + frames);
    }

    public static void Hold(string image, int frames) { Tap(image, "hold", frames); }

    // Clicks the control drawn with that text in two frames running, before a plugin's answer comes.
    public static void TapTwice(string text)
    {
        Rect r = Engine.Drawn.First(d => d.Text == text).Rect;
        for (int i = 0; i < 2; i++)
        {
            Engine.Click = new Vector2(r.x + 5, r.y + 5);
            Engine.Frame();
        }
        Run("wait 3");
    }
}
