/*
 * Button handlers for the pause canvas: resume hides the canvas and restores a time scale of 1,
 * restart reloads the current scene, and menu loads scene index 0. Both reloads rely on
 * GameControl.Start to reset the time scale from 0.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class PauseMenu : MonoBehaviour
{
    public Button resumeText;
    public Button restartText;
    public Button menuText;

    public virtual void Start()
    {
        resumeText = resumeText.GetComponent<Button>();
        restartText = restartText.GetComponent<Button>();
        menuText = menuText.GetComponent<Button>();
    }

    public virtual void ResumePress()
    {
        GetComponent<Canvas>().enabled = false;
        Time.timeScale = 1;
    }

    public virtual void Restart()
    {
        Application.LoadLevel(Application.loadedLevel);
    }

    public virtual void Menu()
    {
        Application.LoadLevel(0);
    }
}
