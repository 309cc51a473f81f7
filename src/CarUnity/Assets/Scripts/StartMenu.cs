/*
 * Drives the main menu. Escape or the exit button opens a quit confirmation, and the credits
 * button shows the credits canvas. The remaining buttons load scene 1 or 2, or quit. Each panel
 * switch sets both canvases and all four menu buttons together, so while a panel is open the
 * buttons' Button components are disabled and ignore clicks; NoPress and GoBack restore the
 * starting state.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class StartMenu : MonoBehaviour
{
    public Canvas quitMenu;
    public Canvas credits;
    public Button startText;
    public Button creditsText;
    public Button controlsText;
    public Button exitText;

    public virtual void Start()
    {
        quitMenu = quitMenu.GetComponent<Canvas>();
        credits = credits.GetComponent<Canvas>();
        startText = startText.GetComponent<Button>();
        creditsText = creditsText.GetComponent<Button>();
        controlsText = controlsText.GetComponent<Button>();
        exitText = exitText.GetComponent<Button>();
        // Both overlay canvases start hidden, so only the four menu buttons are active.
        quitMenu.enabled = false;
        credits.enabled = false;
    }

    public virtual void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
            ExitPress();
    }

    public virtual void ExitPress()
    {
        quitMenu.enabled = true;
        credits.enabled = false;
        startText.enabled = false;
        creditsText.enabled = false;
        controlsText.enabled = false;
        exitText.enabled = false;
    }

    public virtual void NoPress()
    {
        quitMenu.enabled = false;
        credits.enabled = false;
        startText.enabled = true;
        creditsText.enabled = true;
        controlsText.enabled = true;
        exitText.enabled = true;
    }

    public virtual void Credits()
    {
        credits.enabled = true;
        quitMenu.enabled = false;
        startText.enabled = false;
        creditsText.enabled = false;
        controlsText.enabled = false;
        exitText.enabled = false;
    }

    public virtual void Controls()
    {
        // Loads scene index 2; StartGame loads index 1 and ExitGame quits the application.
        Application.LoadLevel(2);
    }

    public virtual void GoBack()
    {
        credits.enabled = false;
        quitMenu.enabled = false;
        startText.enabled = true;
        creditsText.enabled = true;
        controlsText.enabled = true;
        exitText.enabled = true;
    }

    public virtual void StartGame()
    {
        Application.LoadLevel(1);
    }

    public virtual void ExitGame()
    {
        Application.Quit();
    }
}
