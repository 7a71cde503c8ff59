using UnityEngine;

/// <summary>
/// Counts the match down on the GameController object and ends it once when time runs out.
/// </summary>
public class Timer : MonoBehaviour
{
    /// <summary>
    /// Match length in seconds.
    /// </summary>
    public float matchLength = 300f;
    private float timeLeft;

    private bool ended;
    private GameController gameController;

    void Start()
    {
        gameController = GetComponent<GameController>();
        resetTimer();
    }

    void Update()
    {
        if (ended == false)
        {
            timeLeft -= Time.deltaTime;

            if (timeLeft <= 0)
            {
                endGame();
            }
        }
    }

    /// <summary>
    /// Ends the match at once; later calls do nothing until resetTimer.
    /// </summary>
    public void endGame()
    {
        if (ended == false)
        {
            ended = true;
            timeLeft = 0;
            gameController.endGame();
        }
    }

    public void resetTimer()
    {
        timeLeft = matchLength;
        ended = false;
    }
}
