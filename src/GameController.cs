/*
 * Runs the pause, options and end-of-game screens for a two-player match. pauseGame toggles
 * between paused and running by setting Time.timeScale to 0 or 1 and showing or hiding the panels.
 * optionMenu toggles the options state on top of that, and endGame shows the end canvas with the
 * higher scorer's name.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class GameController : MonoBehaviour
{
    public bool isPause = false;
    public bool isOption;

    public GameObject player1;
    public GameObject player2;

    public GameObject pausePanel;
    public GameObject configCanvas;
    public GameObject endCanvas;

    public GameObject resumeButton;

    public ScoreController scoreController;

    public Text winnerText;

    // Start is called before the first frame update
    public void Start()
    {
        // Time.timeScale is global and persists across scene loads, so this undoes a pause left
        // over from earlier.
        Time.timeScale = 1;

        player1 = GameObject.Find("Player_1");
        player2 = GameObject.Find("Player_2");

        scoreController = GameObject.Find("GameController").GetComponent<ScoreController>();
    }

    public void pauseGame()
    {
        if (isPause == false)
        {
            isPause = true;
            Time.timeScale = 0;

            pausePanel.SetActive(true);
            // Clearing the selection first makes selecting resumeButton take effect even if it was
            // already selected, so gamepad navigation starts there.
            EventSystem.current.SetSelectedGameObject(null);
            EventSystem.current.SetSelectedGameObject(resumeButton);


        }
        else if (isPause == true)
        {
            // Resuming also hides the options canvas and clears isOption, so the next pause starts
            // from the pause panel.
            isPause = false;
            isOption = false;
            pausePanel.SetActive(false);
            configCanvas.gameObject.SetActive(false);
            Time.timeScale = 1;
        }
    }

    public void optionMenu()
    {
        if (isOption == false)
        {
            isOption = true;
        }
        else
        {
            isOption = false;
            pausePanel.SetActive(true);
            EventSystem.current.SetSelectedGameObject(null);
            EventSystem.current.SetSelectedGameObject(resumeButton);
        }
    }

    public void endGame()
    {
        endCanvas.SetActive(true);

        if(scoreController.score_1 > scoreController.score_2)
        {
            winnerText.text = player1.name;
        }else if(scoreController.score_1 < scoreController.score_2)
        {
            winnerText.text = player2.name;
        }
        else if(scoreController.score_1 == scoreController.score_2)
        {
            winnerText.text = "Egalité";
        }
    }

}
