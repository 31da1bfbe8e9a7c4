/*
 * Sets game speed through Unity's global Time.timeScale and shows or hides a pause panel. Start
 * applies StartPaused once. Update lets Escape, Enter or joystick button 7 flip the panel and the
 * pause button, always opposite to each other, without changing Time.timeScale, so speed changes
 * only through Start and the public button methods.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class S_Pause : MonoBehaviour {

    public Boolean StartPaused;
    [SerializeField] GameObject pausePanel;
    [SerializeField] GameObject pauseButton;

    void Start() {
        if (StartPaused == false) {
            ContinueGame();
            if (pausePanel != null) {
                pausePanel.SetActive(false);
            }
        } if(StartPaused == true) {
            SlowGame();
            if (pausePanel != null) {
                pausePanel.SetActive(true);
            }
        }
        
    }

    //esc, enter or start toggles the pause panel
    void Update() {
        if (pausePanel != null && (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown("enter") || Input.GetKeyDown("joystick button 7"))) {
            if (pausePanel.activeInHierarchy == false) {
                pausePanel.SetActive(true);
                if(pauseButton != null) {
                    pauseButton.SetActive(false);
                }
            } else if (pausePanel.activeInHierarchy == true) {
                pausePanel.SetActive(false);
                if(pauseButton != null) {
                    pauseButton.SetActive(true);
                }
            }
        }
    }

    //buttons
    public void PauseGame() {
        // 0.001 rather than 0, so time-scaled motion still creeps forward at a thousandth of
        // normal speed.
        Time.timeScale = 0.001f;
    }
    public void SlowGame() {
        Time.timeScale = 0.1f;
    }
    public void PlayGame() {
        Time.timeScale = 1f;
    }
    public void FastGame() {
        Time.timeScale = 3f;
    }
    /// <summary>
    /// Only this speed method also hides the panel; the others leave it as it is.
    /// </summary>
    public void ContinueGame() {
        Time.timeScale = 1f;
        if (pausePanel != null) {
            pausePanel.SetActive(false);

        }
    }
}
