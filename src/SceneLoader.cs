/*
 * Menu actions: load the game scene, quit, or reload the current scene while hiding the end menu
 * and resetting the Timer on this object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoader : MonoBehaviour {

	public GameObject EndMenu;
	public GameObject PauseMenu;
	private Timer timer;

	public void Start()
	{
		timer = GetComponent<Timer>();
	}

	public void LoadGameScene()
	{
		EndMenu.SetActive (false);
		PauseMenu.SetActive (false);
		SceneManager.LoadScene ("Game");
	}

	public void QuitGame()
	{
		Application.Quit ();
	}

	public void reloadScene()
	{
		// The load completes on the next frame, so the lines after it still act on objects in the
		// current scene.
		SceneManager.LoadScene(SceneManager.GetActiveScene().name);
		EndMenu.SetActive (false);
		timer.resetTimer ();
	}
}
