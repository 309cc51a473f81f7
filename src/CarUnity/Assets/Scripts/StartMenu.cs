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
        quitMenu = ((Canvas)quitMenu.GetComponent("Canvas"));
        credits = ((Canvas)credits.GetComponent("Canvas"));
        startText = startText.GetComponent<Button>();
        creditsText = creditsText.GetComponent<Button>();
        controlsText = controlsText.GetComponent<Button>();
        exitText = exitText.GetComponent<Button>();
        ((Behaviour)quitMenu).enabled = false;
        ((Behaviour)credits).enabled = false;
    }

    public virtual void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
            ExitPress();
    }

    public virtual void ExitPress()
    {
        ((Behaviour)quitMenu).enabled = true;
        ((Behaviour)credits).enabled = false;
        ((Behaviour)startText).enabled = false;
        ((Behaviour)creditsText).enabled = false;
        ((Behaviour)controlsText).enabled = false;
        ((Behaviour)exitText).enabled = false;
    }

    public virtual void NoPress()
    {
        ((Behaviour)quitMenu).enabled = false;
        ((Behaviour)credits).enabled = false;
        ((Behaviour)startText).enabled = true;
        ((Behaviour)creditsText).enabled = true;
        ((Behaviour)controlsText).enabled = true;
        ((Behaviour)exitText).enabled = true;
    }

    public virtual void Credits()
    {
        ((Behaviour)credits).enabled = true;
        ((Behaviour)quitMenu).enabled = false;
        ((Behaviour)startText).enabled = false;
        ((Behaviour)creditsText).enabled = false;
        ((Behaviour)controlsText).enabled = false;
        ((Behaviour)exitText).enabled = false;
    }

    public virtual void Controls()
    {
        Application.LoadLevel(2);
    }

    public virtual void GoBack()
    {
        ((Behaviour)credits).enabled = false;
        ((Behaviour)quitMenu).enabled = false;
        ((Behaviour)startText).enabled = true;
        ((Behaviour)creditsText).enabled = true;
        ((Behaviour)controlsText).enabled = true;
        ((Behaviour)exitText).enabled = true;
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
