/*
 * Forwards endGame to the Timer on the assigned gamecontroller object, fetched once at Start.
 */
using UnityEngine;

public class EndTimer : MonoBehaviour
{
    public GameObject gamecontroller;

    private Timer timer;

    private void Start()
    {
        timer = gamecontroller.GetComponent<Timer>();
    }

    public void endGame()
    {
        timer.endGame();
    }
}
