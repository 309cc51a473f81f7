// The start: does Unity's part for the race (level 1) and no more. It builds the scene, steps
// frames, delivers OnTriggerEnter when two objects meet and plays the moves read from standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Race
{
    /// <summary>
    /// Seconds per frame. Wait turns seconds into Math.Round(seconds / Step) frames, so Wait(1)
    /// runs 50 frames and Wait(2.8f) runs 140.
    /// </summary>
    public const float Step = 0.02f;
    public GameObject root, car, police, zone, road, spawner;
    public Text scoreText;
    public Slider fuelSlider;
    public Canvas startCanvas;
    // Each trigger with the distance in x within which what crosses its z meets it.
    readonly Dictionary<GameObject, float> triggers = new Dictionary<GameObject, float>();
    /// <summary>
    /// Holds each collider-bearing object's z as of the end of the previous Frame. A meeting needs
    /// both that z and the current one, so an object gets no meeting on the first Frame in which it
    /// is seen.
    /// </summary>
    readonly Dictionary<GameObject, float> lastZ = new Dictionary<GameObject, float>();

    /// <summary>
    /// Scene.Clear empties the shared scene, time, GUI box and level list, so each call starts a
    /// fresh race. Loading level 1 then makes Application.loadedLevel report 1. Objects from
    /// Scene.Prefab, and their children, stay outside the scene and get no Awake, Start or Update;
    /// only copies made by Instantiate do.
    /// </summary>
    public static Race Build()
    {
        Scene.Clear();
        Application.LoadLevel(1);
        Race race = new Race();
        GameObject root = race.root = new GameObject("Game");
        root.AddComponent<AudioSource>().Play();
        GameObject hud = new GameObject("Hud");
        race.scoreText = hud.AddComponent<Text>();
        race.fuelSlider = hud.AddComponent<Slider>();
        race.startCanvas = new GameObject("StartCanvas").AddComponent<Canvas>();
        GameObject pause = Scene.Prefab("PauseMenu");
        pause.AddComponent<Canvas>();
        PauseMenu menu = pause.AddComponent<PauseMenu>();
        menu.resumeText = Child<Button>(pause, "Resume", 0);
        menu.restartText = Child<Button>(pause, "Restart", 0);
        menu.menuText = Child<Button>(pause, "Menu", 0);
        GameObject policePrefab = Body(Scene.Prefab("PoliceCar"), "PoliceCar", 128, 314, 180);
        policePrefab.AddComponent<PoliceController>();
        // The police prefab gets its controller before this copy is made, because Instantiate
        // clones the components present at that moment and calls Awake on the copy's scripts.
        race.police = (GameObject)UnityEngine.Object.Instantiate(policePrefab, policePrefab.transform.position, policePrefab.transform.rotation);

        // The root is in the scene, so any Awake of GameControl runs inside AddComponent, before
        // the fields below are set. Its Start runs only at the first Frame, when they are set.
        GameControl control = root.AddComponent<GameControl>();
        control.skin = new GUISkin { name = "skin" };
        control.policeCar = policePrefab;
        control.pauseMenu = pause.GetComponent<Canvas>();
        control.lowFuelCanvas = Scene.Prefab("LowFuel").AddComponent<Canvas>();
        control.lowFuelCanvas.enabled = false;
        control.fuelSlider = race.fuelSlider;
        control.scoreText = race.scoreText;
        control.startCanvas = race.startCanvas;

        // Child places the car at z 300, and Body then sets x 128, y 0.31 and the Player tag. The
        // car stays under the root, so scripts added to it are in the scene at once.
        GameObject car = race.car = Body(Child<AudioSource>(root, "Car", 300).gameObject, "Player", 128, 300, 0);
        car.AddComponent<CarController>().boundary = new Boundary();
        car.AddComponent<CarStatus>();
        AudioOnCollide audio = car.AddComponent<AudioOnCollide>();
        audio.crash = new AudioClip { name = "crash" };
        audio.refill = new AudioClip { name = "refill" };
        race.zone = Child<TriggerDestroyZone>(root, "DestroyZone", 320).gameObject;

        SpawnObstacle traffic = Child<SpawnObstacle>(root, "Spawner", 0);
        race.spawner = traffic.gameObject;
        traffic.obstacle1 = Traffic<Obstacle>("Obstacle", 180);
        traffic.obstacle2 = Traffic<Obstacle>("Truck", 180);
        traffic.obstacle3 = Traffic<ObstacleRotate>("Van", 90);
        GameObject can = Body(Scene.Prefab("Powerup"), "FuelCan", 128, 100, 0);
        can.AddComponent<Powerup>().objectSpeed = 2;
        race.spawner.AddComponent<SpawnFuel>().obstacle = can;

        GameObject piece = Body(Scene.Prefab("Road"), "Untagged", 128, 0, 0);
        Child<Collider>(piece, "Terrain", 0).gameObject.tag = "Terrain";
        race.road = Child<Renderer>(root, "RoadTrigger", 100).gameObject;
        race.road.AddComponent<GroundMovement>();
        MoveTerrain terrain = race.road.AddComponent<MoveTerrain>();
        terrain.terrainToSpawn = piece;
        terrain.actualTerrain = (GameObject)UnityEngine.Object.Instantiate(piece);

        // These are the meeting widths in x. The car meets what crosses z 300 less than 3 away,
        // e.g. a copy at x 128 but not one at x 134 (6 away); the zone and the road take any x.
        race.triggers[car] = 3;
        race.triggers[race.zone] = 1000;
        race.triggers[race.road] = 1000;
        return race;
    }

    /// <summary>
    /// The parent is set before the position because setting the parent removes the object from the
    /// scene roots, and a later position change also moves any children by the same offset. Under a
    /// prefab parent the object is outside the scene, so a script added here gets no Awake.
    /// </summary>
    static T Child<T>(GameObject parent, string name, float z) where T : Component, new()
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        child.transform.position = new Vector3(128, 0, z);
        return child.AddComponent<T>();
    }

    static GameObject Body(GameObject o, string tag, float x, float z, float yaw)
    {
        o.tag = tag;
        o.transform.position = new Vector3(x, 0.31f, z);
        o.transform.rotation = Quaternion.AngleAxis(yaw, new Vector3(0, 1, 0));
        o.AddComponent<Rigidbody>();
        o.AddComponent<Collider>();
        return o;
    }

    static GameObject Traffic<T>(string name, float yaw) where T : Component, new()
    {
        GameObject obstacle = Body(Scene.Prefab(name), "CarObstacle", 128, 100, yaw);
        obstacle.AddComponent<T>();
        obstacle.AddComponent<AudioSource>();
        obstacle.AddComponent<audioHornCarObstacle>().horn = new AudioClip { name = "horn" };
        return obstacle;
    }

    public void Frame()
    {
        Scene.Step(Step);
        // The object list is fixed before any message goes out, so changes made by handlers do not
        // affect this pass. Example: an object moving from z 319.6 to 320.0 crosses the zone's z
        // 320, so every script on the zone gets OnTriggerEnter with that object's Collider. An
        // object moving toward lower z never meets anything.
        foreach (GameObject other in Scene.Objects().Where(o => o.GetComponent<Collider>() != null).ToList())
        {
            Vector3 at = other.transform.position;
            if (lastZ.TryGetValue(other, out float was))
                foreach (var trigger in triggers.Where(t => was < t.Key.transform.position.z && at.z >= t.Key.transform.position.z))
                    if (Math.Abs(at.x - trigger.Key.transform.position.x) < trigger.Value)
                        trigger.Key.SendMessage("OnTriggerEnter", other.GetComponent<Collider>());
            lastZ[other] = at.z;
        }
    }

    public void Wait(float seconds)
    {
        // The loop stops early once a script has shown a GUI box (the game over text in the
        // tests), so no frames run after it.
        for (int frame = 0; frame < Math.Round(seconds / Step) && GUI.box == null; frame++)
            Frame();
    }

    public void Click(float x)
    {
        // Screen.height / 2 is integer division, giving 384 with a height of 768. The button is
        // held for this one frame only.
        Input.mousePosition = new Vector3(x, Screen.height / 2, 0);
        Input.mouseHeld = true;
        Frame();
        Input.mouseHeld = false;
    }

    /// <summary>
    /// First throws when no object named LowFuel(Clone) is in the scene.
    /// </summary>
    public bool LowFuelShows => Scene.Objects().First(o => o.name == "LowFuel(Clone)").GetComponent<Canvas>().enabled;

    public string Hud()
    {
        // Invariant culture keeps a dot in x, e.g. "score 12  fuel 85  x 127.7  START".
        return string.Format(CultureInfo.InvariantCulture, "score {0}  fuel {1}  x {2:0.0}{3}{4}", scoreText.text, fuelSlider.value,
            car.transform.position.x, startCanvas.enabled ? "  START" : "", LowFuelShows ? "  LOW FUEL" : "");
    }

    static void Main()
    {
        Race race = Build();
        string line;
        // Reads moves until input ends or a GUI box has appeared. left clicks at x 0, and right
        // clicks at Screen.width - 1, i.e. 1023.
        while (GUI.box == null && (line = Console.ReadLine()) != null)
        {
            string move = line.Trim();
            string[] words = move.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (move == "left" || move == "right")
                race.Click(move == "left" ? 0 : Screen.width - 1);
            else if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
                race.Wait(seconds);
            else
            {
                Console.WriteLine("unknown move, skipped: " + line);
                continue;
            }
            Console.WriteLine(move + ": " + race.Hud());
        }
        // After the moves run out, frames keep running until a script shows a box; then the last
        // HUD and the box text are printed.
        while (GUI.box == null)
            race.Frame();
        Console.WriteLine(race.Hud());
        Console.WriteLine(GUI.box);
    }
}
