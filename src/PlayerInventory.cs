/*
 * Stores one player's potion counts and the names of the selected potion and ability, and shows
 * the hotbar shortcut icon that matches the selection.
 */
using UnityEngine;

public class PlayerInventory : MonoBehaviour
{
    //counts
    public int healPotionAmount;
    public int speedPotionAmount;
    public int strengthPotionAmount;

    //active
    public string activePotion;
    public string activeAbility;

    //shortcuts
    public GameObject shortcutDashS;

    public GameObject shortcutHeal;
    public GameObject shortcutSpeed;
    public GameObject shortcutStrength;

    // Start is called before the first frame update
    void Start()
    {
        // All shortcuts start hidden until a selection is made.
        shortcutHeal.SetActive(false);
        shortcutSpeed.SetActive(false);
        shortcutStrength.SetActive(false);
        shortcutDashS.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // An unrecognised or empty potion name leaves the shortcuts as they were.
        if (activePotion == "heal")
        {
            shortcutHeal.SetActive(true);
            shortcutSpeed.SetActive(false);
            shortcutStrength.SetActive(false);
        }
        else if (activePotion == "speed")
        {
            shortcutHeal.SetActive(false);
            shortcutSpeed.SetActive(true);
            shortcutStrength.SetActive(false);
        }
        else if (activePotion == "strength")
        {
            shortcutHeal.SetActive(false);
            shortcutSpeed.SetActive(false);
            shortcutStrength.SetActive(true);
        }

        // The dash shortcut is only ever turned on here and is never hidden again once shown.
        if (activeAbility == "dash")
        {
            shortcutDashS.SetActive(true);
        }
    }
}
