/*
 * Runs the game session. It takes fuel and distance from CarStatus through RefreshGui, updates the
 * score text, the fuel slider and the low-fuel warning, and raises difficulty by broadcasting
 * LevelUp. GameOver freezes time, broadcasts Stop to child components and switches OnGUI to a
 * game-over panel with restart, menu and exit buttons. EnableControls shows the start canvas,
 * broadcasts EnableCarControls and hides the canvas again after three seconds.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityScript.Lang;
using System.Collections;

[Serializable]
public class GameControl : MonoBehaviour
{
    private bool isGameOver;
    private int score;
    private int qttyFuel;
    public GUISkin skin;
    public GameObject policeCar;
    public Canvas pauseMenu;
    public Canvas lowFuelCanvas;
    public Slider fuelSlider;
    public Text scoreText;
    private Transform targetElement;
    private AudioSource source;
    private bool lowFuel = false;
    private Canvas lowFuelCanvasInstance;
    public Canvas startCanvas;

    public virtual void Awake()
    {
        source = gameObject.GetComponent<AudioSource>();
    }

    public virtual void Start()
    {
        // The time scale is reset here because GameOver and Pause set it to 0, and Time.timeScale
        // keeps that value across scene reloads.
        Time.timeScale = 1;
        isGameOver = false;
        // The low-fuel canvas is instantiated once here and after that only toggled.
        lowFuelCanvasInstance = (Canvas)UnityEngine.Object.Instantiate(lowFuelCanvas);
        startCanvas = startCanvas.GetComponent<Canvas>();
        startCanvas.enabled = false;
    }

  public virtual void Update()
  {
      if (isGameOver)
          return;
      if (Input.GetKeyDown(KeyCode.Escape))
          Pause();

      // The lowFuel flag makes the canvas change only when fuel crosses 30, not on every frame.
      if (qttyFuel < 30 && !lowFuel)
      {
          lowFuelCanvasInstance.enabled = true;
          lowFuel = true;
      }
      else if (qttyFuel >= 30 && lowFuel)
      {
          lowFuelCanvasInstance.enabled = false;
          lowFuel = false;
      }

      // Level-up fires while the score is a positive multiple of 50: at 100, LevelUp receives
      // 0.009 × 100 = 0.9, sent on every frame the score stays at that value.
      if (score > 0 && (score % 50f) == 0)
          IncreaseLevelUp();
  }

  public virtual void IncreaseLevelUp()
  {
      var score = 0.009f * this.score;
      BroadcastMessage("LevelUp", score);
  }

  public virtual void GameOver(float distanceTraveled)
  {
      this.source.Stop();
      isGameOver = true;
      // The final score is recomputed from the distance passed in, and isGameOver stops Update and
      // RefreshGui from overwriting the UI.
      score = UnityBuiltins.parseInt(distanceTraveled);
      BroadcastMessage("Stop");
      // With a time scale of 0, movers that scale by Time.timeScale halt, while OnGUI still draws
      // the game-over panel.
      Time.timeScale = 0;
  }

  public virtual void Pause()
  {
      Time.timeScale = 0;
      // A new pause canvas is instantiated on each call; PauseMenu.ResumePress hides it and
      // restores a time scale of 1.
      UnityEngine.Object.Instantiate(pauseMenu);
  }

  public virtual void RefreshGui(UnityScript.Lang.Array values)
  {
      // These casts depend on CarStatus pushing floats in the order fuel, then distance.
      float fuel = (float)(values[0]);
      float distanceTraveled = (float)(values[1]);
      score = UnityBuiltins.parseInt(distanceTraveled);
      qttyFuel = UnityBuiltins.parseInt(fuel);
      if (!isGameOver)
      {
          scoreText.text = score.ToString();
          fuelSlider.value = qttyFuel;
      }
  }

  public virtual IEnumerator EnableControls()
  {
      startCanvas.enabled = true;
      BroadcastMessage("EnableCarControls");
      // WaitForSeconds uses scaled time, so the canvas stays up for as long as time is paused.
      yield return (new WaitForSeconds(3));
      startCanvas.enabled = false;
  }

  public virtual void CarCatchUp()
  {
      GameObject cloneCar = (GameObject)UnityEngine.Object.Instantiate(policeCar, new Vector3(122f, 0.31f, 370f), policeCar.transform.rotation);
      PoliceController car = cloneCar.GetComponent<PoliceController>();
      car.PoliceCatchUpCar();
  }

  public virtual void OnGUI()
  {
      GUI.skin = this.skin;
      if(this.isGameOver)
      {
          // The box covers the middle half of the screen; each button is a tenth of the screen
          // height, offset k tenths below the top quarter plus 10 pixels, so a 1000-pixel-high
          // screen places them at y 360, 460 and 560.
          GUI.Box(new Rect((Screen.width / 4), (Screen.height / 4), (Screen.width / 2), (Screen.height / 2)), "GAME OVER\nYOUR SCORE: " + this.score);

          if (GUI.Button(new Rect(Screen.width / 4 + 10, Screen.height / 4 + (Screen.height / 10) + 10, Screen.width / 2 - 20, Screen.height / 10), "RESTART"))
              Application.LoadLevel(Application.loadedLevel);
          if (GUI.Button(new Rect(Screen.width / 4 + 10, Screen.height / 4 + (2 * Screen.height / 10) + 10, Screen.width / 2 - 20, Screen.height / 10), "MAIN MENU"))
              Application.LoadLevel(0);

          if (GUI.Button(new Rect(Screen.width / 4 + 10, Screen.height / 4 + (3 * Screen.height / 10) + 10, Screen.width / 2 - 20, Screen.height / 10), "EXIT GAME"))
              Application.Quit();
      }
  }
}
