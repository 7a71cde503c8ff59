/*
 * Plays the assigned click AudioSource whenever ClickButton is called.
 */
using UnityEngine;

public class SoundController : MonoBehaviour
{
    public AudioSource click;

    public void ClickButton()
    {
        click.Play();
    }
}
