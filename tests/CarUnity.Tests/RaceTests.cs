/*
 * Checks the race's behaviour through the scene that Race.Build assembles, mostly by stepping
 * frames and asserting on positions, HUD values, Time, GUI.box and Application.levels. Scene,
 * Time, Input, GUI and Application keep their state in statics, so parallel runs are disabled. For
 * the same reason the constructor rebuilds the race and resets the input and platform state that
 * Scene.Clear leaves alone. Race.Frame and Race.Wait deliver meetings, while Run steps the scene
 * without them. Where a test wants a meeting without travel, OnTriggerEnter is sent directly.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The jobs of ../shared/JOBS.md, each through the scripts in the scene that the start builds.
public class RaceTests
{
    readonly Race race;

    public RaceTests()
    {
        Application.platform = RuntimePlatform.LinuxPlayer;
        Application.quit = false;
        Input.mouseHeld = false;
        Input.touches.Clear();
        Input.axes.Clear();
        race = Race.Build();
    }

    float CarX => race.car.transform.position.x;
    SpawnObstacle Traffic => race.spawner.GetComponent<SpawnObstacle>();
    SpawnFuel Cans => race.spawner.GetComponent<SpawnFuel>();

    /// <summary>
    /// One frame lets every script run Start. Then up to 500 more frames (10 s) run until the start
    /// canvas shows, and the assert fails if it never does.
    /// </summary>
    void StartRace()
    {
        race.Frame();
        for (int i = 0; i < 500 && !race.startCanvas.enabled; i++)
            race.Frame();
        Assert.True(race.startCanvas.enabled);
    }

    // Steps the scene with no meetings delivered, so that no spawned car reaches the player's.
    static void Run(float seconds)
    {
        for (int frame = 0; frame < System.Math.Round(seconds / Race.Step); frame++)
            Scene.Step(Race.Step);
    }

    void StopSpawning()
    {
        // Disabled scripts get neither Start nor Update from Scene.Step, so no new traffic or cans
        // appear.
        Traffic.enabled = Cans.enabled = false;
    }

    GameObject Copy(GameObject prefab, float x)
    {
        // Instantiate runs the copy's Awake. z 250 is 50 behind the player's car at z 300, so a
        // copy at the car's x meets it when it moves past z 300 during Frame or Wait.
        GameObject copy = (GameObject)Object.Instantiate(prefab);
        copy.transform.position = new Vector3(x, 0.31f, 250);
        return copy;
    }

    [Fact]
    public void StartMenuButtonsShowCanvasesAndLoadLevels()
    {
        // Builds its own scene at level 0 instead of the race, so the scene is reset here first.
        Scene.Clear();
        Application.LoadLevel(0);
        GameObject o = new GameObject("StartMenu");
        StartMenu menu = o.AddComponent<StartMenu>();
        Canvas quit = menu.quitMenu = new GameObject("Quit").AddComponent<Canvas>();
        Canvas credits = menu.credits = new GameObject("Credits").AddComponent<Canvas>();
        Button[] buttons = Enumerable.Range(0, 4).Select(i => new GameObject("Button" + i).AddComponent<Button>()).ToArray();
        (menu.startText, menu.creditsText, menu.controlsText, menu.exitText) = (buttons[0], buttons[1], buttons[2], buttons[3]);
        Scene.Step(Race.Step);
        Assert.False(quit.enabled || credits.enabled);
        o.SendMessage("Credits");
        Assert.True(credits.enabled && buttons.All(b => !b.enabled));
        o.SendMessage("GoBack");
        Assert.True(!credits.enabled && buttons.All(b => b.enabled));
        // The key counts for the next Step only; Step clears it at its end.
        Input.keyDown = KeyCode.Escape;
        Scene.Step(Race.Step);
        Assert.True(quit.enabled && buttons.All(b => !b.enabled));
        o.SendMessage("NoPress");
        Assert.True(!quit.enabled && buttons.All(b => b.enabled));
        o.SendMessage("StartGame");
        o.SendMessage("Controls");
        o.SendMessage("ExitGame");
        Assert.Equal(new[] { 0, 1, 2 }, Application.levels);
        Assert.True(Application.quit);
    }

    [Fact]
    public void PoliceEnteringTheDestroyZoneStartsTheRace()
    {
        race.Click(0);
        race.Wait(1);
        Assert.Equal(128, CarX);
        Assert.Equal(("0", 100f), (race.scoreText.text, race.fuelSlider.value));
        StartRace();
        race.Frame();
        Assert.DoesNotContain(race.police, Scene.Objects());
        race.Click(0);
        Assert.True(CarX > 128);
        race.Wait(2.8f);
        Assert.True(race.startCanvas.enabled);
        race.Wait(0.2f);
        Assert.False(race.startCanvas.enabled);
    }

    [Fact]
    public void ClicksMoveTheCarTowardItsTargetInsideTheBoundary()
    {
        StartRace();
        race.Click(Screen.width - 1);
        // One frame at 13 units a second moves the car 13 × 0.02 = 0.26 toward lower x, to 127.74.
        // A click on the right edge steers that way.
        Assert.Equal(128 - 13 * Race.Step, CarX, 3);
        race.Wait(1);
        Assert.Equal(121.5f, CarX);
        race.Click(Screen.width - 1);
        race.Wait(1);
        Assert.Equal(121, CarX);
        race.Click(0);
        race.Click(0);
        race.Click(0);
        race.Wait(2);
        Assert.Equal(134, CarX);
    }

    [Fact]
    public void OnAndroidOnlyATouchThatBeganMovesTheCar()
    {
        StartRace();
        // On Android, the held mouse and a Moved touch both leave the car at 128. Only the Began
        // touch, at x 0, moves it, here to 134.
        Application.platform = RuntimePlatform.Android;
        Input.mouseHeld = true;
        Input.touches.Add(new Touch { phase = TouchPhase.Moved });
        race.Wait(0.5f);
        Input.mouseHeld = false;
        Assert.Equal(128, CarX);
        Input.touches[0] = new Touch { phase = TouchPhase.Began };
        race.Frame();
        Input.touches.Clear();
        race.Wait(1);
        Assert.Equal(134, CarX);
    }

    [Fact]
    public void MoveCarMovesByTheAxes()
    {
        GameObject car = new GameObject("Car");
        car.AddComponent<Rigidbody>();
        car.AddComponent<MoveCar>();
        Input.axes["Horizontal"] = 1;
        Input.axes["Vertical"] = -1;
        Scene.Step(0.5f);
        // Over one 0.5 s step the expected movement is 5 units a second per axis: Vertical −1
        // gives x −2.5 and Horizontal 1 gives z 2.5.
        Assert.Equal(new Vector3(-2.5f, 0, 2.5f), car.transform.position);
    }

    [Fact]
    public void FuelFallsTheLowFuelCanvasShowsACanHidesItAndEmptyFuelEndsTheGame()
    {
        StartRace();
        StopSpawning();
        race.Wait(10);
        Assert.InRange(int.Parse(race.scoreText.text), 29, 30);
        Assert.Equal(85, race.fuelSlider.value);
        race.Wait(27);
        Assert.Equal(30, race.fuelSlider.value);
        Assert.False(race.LowFuelShows);
        race.Wait(2.5f);
        Assert.Equal(25, race.fuelSlider.value);
        Assert.True(race.LowFuelShows);
        // The can copied at the car's x crosses z 300 within the second, taking the fuel from 25
        // to the asserted 65 and hiding the low fuel canvas again.
        Copy(Cans.obstacle, 128);
        race.Wait(1);
        Assert.Equal(65, race.fuelSlider.value);
        Assert.False(race.LowFuelShows);
        // Wait stops as soon as the game over box appears, so this may end before 40 s have run.
        race.Wait(40);
        Assert.Equal(0, race.fuelSlider.value);
        Assert.StartsWith("GAME OVER", GUI.box);
    }

    [Fact]
    public void ACanRefillsToAHundredAtMostAndACarObstacleCrashes()
    {
        StartRace();
        AudioSource source = race.car.GetComponent<AudioSource>();
        GameObject can = Copy(Cans.obstacle, 128);
        // The meeting is sent directly, so the can needs no travel. The refill caps fuel at 100
        // and plays the refill clip once, at a pitch from 0.75 to 1.5.
        race.car.SendMessage("OnTriggerEnter", can.GetComponent<Collider>());
        race.Frame();
        Assert.Equal(100, race.fuelSlider.value);
        Assert.DoesNotContain(can, Scene.Objects());
        Assert.Equal("refill", source.played.Single().name);
        Assert.InRange(source.pitch, 0.75f, 1.5f);
        GameObject obstacle = Copy(Traffic.obstacle1, 128);
        race.car.SendMessage("OnTriggerEnter", obstacle.GetComponent<Collider>());
        race.Frame();
        Assert.Equal("crash", source.played.Last().name);
        Assert.DoesNotContain(obstacle, Scene.Objects());
        // A crash sets timeScale to 0, so each later Step has deltaTime 0 and advances neither
        // Time.time nor any body.
        Assert.Equal(0, Time.timeScale);
        GameObject collector = new GameObject("Collector");
        collector.AddComponent<CollectPowerUps>();
        collector.SendMessage("OnTriggerEnter", (can = Copy(Cans.obstacle, 128)).GetComponent<Collider>());
        race.Frame();
        Assert.DoesNotContain(can, Scene.Objects());
    }

    [Fact]
    public void ACrashEndsTheGameAndTheGameOverBoxButtonsWork()
    {
        StartRace();
        race.Wait(5);
        // A van copy in the car's lane meets the car within the next second, and Wait stops at the
        // game over box.
        Copy(Traffic.obstacle3, CarX);
        race.Wait(1);
        Assert.Equal("GAME OVER\nYOUR SCORE: " + race.scoreText.text, GUI.box);
        Assert.False(race.root.GetComponent<AudioSource>().isPlaying);
        Assert.Equal((1000f, 1000f), (Traffic.spawnCycleObstacle, Cans.spawnCyclePowerup));
        Assert.Equal(0, race.road.GetComponent<GroundMovement>().speed);
        Assert.Equal(0, Time.timeScale);
        float fuel = race.fuelSlider.value;
        race.car.SendMessage("OnTriggerEnter", Copy(Cans.obstacle, 128).GetComponent<Collider>());
        Assert.Equal(fuel, race.fuelSlider.value);
        // GUI.click answers true to the one Button call with that label during the next Frame's
        // OnGUI, so each frame presses one button. The expected levels are 1 from Build, then 1
        // from RESTART and 0 from MAIN MENU.
        foreach (string button in new[] { "RESTART", "MAIN MENU", "EXIT GAME" })
        {
            GUI.click = button;
            race.Frame();
        }
        Assert.Equal(new[] { 1, 1, 0 }, Application.levels);
        Assert.True(Application.quit);
    }

    [Fact]
    public void CarsAndCansAreSpawnedInLanesMoveHonkAndAreDestroyedInTheZone()
    {
        // Run delivers no meetings, so neither the car nor the zone removes traffic on its own.
        // The first traffic car appears between 14.9 s and 15.1 s, in one of three lanes.
        Run(14.9f);
        Assert.DoesNotContain(Scene.Objects(), o => o.CompareTag("CarObstacle"));
        Run(0.2f);
        GameObject car = Scene.Objects().Single(o => o.CompareTag("CarObstacle"));
        Assert.Contains(car.name, new[] { "Obstacle(Clone)", "Truck(Clone)", "Van(Clone)" });
        Assert.Contains(car.transform.position.x, new[] { 122f, 128f, 134f });
        float z = car.transform.position.z;
        Run(1.6f);
        // 160 in 1.6 s means the traffic moves 100 units a second along z, and its horn plays
        // exactly once in that time.
        Assert.Equal(z + 160, car.transform.position.z, 1);
        Assert.Equal("horn", car.GetComponent<AudioSource>().played.Single().name);
        race.zone.SendMessage("OnTriggerEnter", car.GetComponent<Collider>());
        Run(0.4f);
        Assert.DoesNotContain(car, Scene.Objects());
        GameObject can = Scene.Objects().Single(o => o.CompareTag("FuelCan"));
        Assert.Contains(can.transform.position.x, new[] { 122f, 128f, 134f });
        Run(3);
        Assert.Single(Scene.Objects(), o => o.CompareTag("CarObstacle"));
        Traffic.Stop();
        Assert.Equal(1000, Traffic.spawnCycleObstacle);
        Traffic.Resume();
        Assert.Equal(5, Traffic.spawnCycleObstacle);
    }

    [Fact]
    public void EachFiftyPointsLevelUpShortensCyclesAndPowersTheRoad()
    {
        StartRace();
        StopSpawning();
        // At 16.5 s the cycles are unchanged. By 17 s one level up has cut the traffic cycle by
        // 0.45 and the can cycle by 0.27, and raised the road power to about 1045.
        race.Wait(16.5f);
        Assert.Equal(5, Traffic.spawnCycleObstacle);
        race.Wait(0.5f);
        Assert.Equal(5 - 0.45f, Traffic.spawnCycleObstacle, 3);
        Assert.Equal(17 - 0.27f, Cans.spawnCyclePowerup, 3);
        Assert.Equal(1045, race.road.GetComponent<MoveTerrain>().power, 1);
    }

    [Fact]
    public void LevelUpLeavesCyclesAtTheirFloors()
    {
        race.Frame();
        // A broadcast from the root reaches the spawner, which is a child of the root. The
        // asserted values are the floors: 1 for the traffic cycle and, after the larger cuts, 9.8
        // for the can cycle.
        race.root.BroadcastMessage("LevelUp", 4f);
        race.root.BroadcastMessage("LevelUp", 2f);
        Assert.Equal((1f, 15.8f), (Traffic.spawnCycleObstacle, Cans.spawnCyclePowerup));
        race.root.BroadcastMessage("LevelUp", 12f);
        race.root.BroadcastMessage("LevelUp", 0f);
        Assert.Equal(9.8f, Cans.spawnCyclePowerup, 3);
    }

    [Fact]
    public void TheRoadIsRenewedAtTheTriggerWithThePowerOfTheMomentAndItsTextureStopsOnStop()
    {
        race.Frame();
        // The first piece starts at z 0 with a velocity of 20 along z, so it crosses RoadTrigger's
        // z 100 at about 5 s. LevelUp at 4.8 s comes before that crossing, so the piece made there
        // moves at 40.
        GameObject first = race.road.GetComponent<MoveTerrain>().actualTerrain;
        Assert.Equal(20, first.GetComponent<Rigidbody>().velocity.z, 3);
        race.Wait(4.8f);
        race.root.BroadcastMessage("LevelUp", 10f);
        Assert.Single(Scene.Objects(), o => o.name == "Road(Clone)");
        race.Wait(0.4f);
        GameObject next = Scene.Objects().Single(o => o.name == "Road(Clone)" && o != first);
        Assert.Equal(40, next.GetComponent<Rigidbody>().velocity.z, 3);
        race.Wait(1.2f);
        Assert.Equal(new[] { next }, Scene.Objects().Where(o => o.name == "Road(Clone)"));
        Material ground = race.road.GetComponent<Renderer>().material;
        // The ground texture scrolls 0.5 per second of game time until Stop; after that its offset
        // is 0.
        Assert.Equal(Time.time * 0.5f, ground.mainTextureOffset.y, 3);
        race.road.SendMessage("Stop");
        race.Wait(1);
        Assert.Equal(0, ground.mainTextureOffset.y);
    }

    [Fact]
    public void EscapePausesAndThePauseMenuResumesRestartsAndGoesToTheMenu()
    {
        race.Wait(1);
        Input.keyDown = KeyCode.Escape;
        // The Escape frame pauses the game: with timeScale at 0, Time.time and every position stay
        // put through the next second.
        race.Frame();
        float time = Time.time;
        GameObject[] moving = { race.police, Copy(Cans.obstacle, 122), Copy(Traffic.obstacle1, 122), Copy(Traffic.obstacle3, 134) };
        Vector3[] at = moving.Select(o => o.transform.position).ToArray();
        race.Wait(1);
        Assert.Equal(time, Time.time);
        Assert.Equal(at, moving.Select(o => o.transform.position));
        GameObject menu = Scene.Objects().Single(o => o.name == "PauseMenu(Clone)");
        Assert.True(menu.GetComponent<Canvas>().enabled);
        menu.SendMessage("ResumePress");
        Assert.False(menu.GetComponent<Canvas>().enabled);
        Assert.Equal(1, Time.timeScale);
        menu.SendMessage("Restart");
        menu.SendMessage("Menu");
        Assert.Equal(new[] { 1, 1, 0 }, Application.levels);
    }

    [Fact]
    public void ACaughtUpPoliceCarIsHeldWhileAnotherDrivesAtItsSpeed()
    {
        // The message reaches GameControl on the root and puts a second police car at (122, 0.31,
        // 370). That car is held there while the first one moves on.
        race.root.SendMessage("CarCatchUp");
        GameObject caught = Scene.Objects().Single(o => o.CompareTag("PoliceCar") && o != race.police);
        Assert.Equal(new Vector3(122, 0.31f, 370), caught.transform.position);
        float z = race.police.transform.position.z;
        race.Wait(1);
        Assert.Equal(370, caught.transform.position.z);
        // Over the 50 frames the first police car moves 2 along z. After SetSpeed −1, one more
        // frame moves it 1 further, as asserted.
        Assert.Equal(z + 50 * 0.04f, race.police.transform.position.z, 3);
        race.police.SendMessage("SetSpeed", -1f);
        race.Frame();
        Assert.Equal(z + 50 * 0.04f + 1, race.police.transform.position.z, 3);
    }
}
