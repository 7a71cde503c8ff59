/*
 * A potion slot button for one player. Start derives the potion type from the GameObject's name,
 * and Update copies that player's count of the type into the badge and a cached field.
 * activatePotion selects the type in the player's inventory only if the cached count is above
 * zero; otherwise it shows a two-second alert.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PotionButton : MonoBehaviour
{
    public int playerId;

    private PlayerInventory playerInventory_1;
    private PlayerInventory playerInventory_2;

    public GameObject alertPopup;
    public Text alertPopupText;

    private string potionType;
    /// <summary>
    /// Holds the count copied in the latest Update; activatePotion uses this value instead of
    /// reading the inventory.
    /// </summary>
    private int potionAmount;

    public Text badgeText;

    void Start()
    {
        playerInventory_1 = GameObject.Find("Player_1").GetComponent<PlayerInventory>();
        playerInventory_2 = GameObject.Find("Player_2").GetComponent<PlayerInventory>();

        // Names other than HealPotion, SpeedPotion and StrengthPotion leave potionType null.
        // Update then leaves the badge untouched and potionAmount stays 0, so activation always
        // shows the alert.
        if (gameObject.name == "HealPotion")
        {
            potionType = "heal";
        }
        else if (gameObject.name == "SpeedPotion")
        {
            potionType = "speed";
        }
        else if (gameObject.name == "StrengthPotion")
        {
            potionType = "strength";
        }
    }

    void Update()
    {
        if (potionType == "heal")
        {
            // Any playerId other than 0 reads Player_2 here, while activatePotion only acts for 0
            // and 1.
            if (playerId == 0)
            {
                badgeText.text = playerInventory_1.healPotionAmount.ToString();
                potionAmount = playerInventory_1.healPotionAmount;
            }
            else
            {
                badgeText.text = playerInventory_2.healPotionAmount.ToString();
                potionAmount = playerInventory_2.healPotionAmount;
            }
        }
        else if (potionType == "speed")
        {
            if (playerId == 0)
            {
                badgeText.text = playerInventory_1.speedPotionAmount.ToString();
                potionAmount = playerInventory_1.speedPotionAmount;
            }
            else
            {
                badgeText.text = playerInventory_2.speedPotionAmount.ToString();
                potionAmount = playerInventory_2.speedPotionAmount;
            }
        }
        else if (potionType == "strength")
        {
            if (playerId == 0)
            {
                badgeText.text = playerInventory_1.strengthPotionAmount.ToString();
                potionAmount = playerInventory_1.strengthPotionAmount;
            }
            else
            {
                badgeText.text = playerInventory_2.strengthPotionAmount.ToString();
                potionAmount = playerInventory_2.strengthPotionAmount;
            }
        }
    }

    public void activatePotion()
    {
        if (playerId == 0)
        {
            // A count of 0 prevents selecting the type, so this button cannot make an empty potion
            // the active one.
            if (potionAmount > 0)
            {
                playerInventory_1.activePotion = potionType;
            }
            else
            {
                StartCoroutine(popup());
            }
        }
        else if(playerId == 1)
        {
            if (potionAmount > 0)
            {
                playerInventory_2.activePotion = potionType;
            }
            else
            {
                StartCoroutine(popup());
            }
        }
    }

    private IEnumerator popup()
    {
        // The text contains a line break so the message spans two lines.
        alertPopupText.text = "Pas de potion \nrestante !";
        alertPopup.SetActive(true);

        yield return new WaitForSeconds(2f);

        alertPopup.SetActive(false);
        alertPopupText.text = "";
    }
}
