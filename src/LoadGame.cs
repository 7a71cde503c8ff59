/*
 * Loads the scene named Game when startGame is called, replacing the current scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadGame : MonoBehaviour
{
    public void startGame()
    {
        SceneManager.LoadScene("Game");
    }
}
