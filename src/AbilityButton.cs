/*
 * Selects an ability for one of two players from a UI button: when that player has unlocked dash
 * in the shared O1Controller, the button's ability name is written into that player's
 * PlayerInventory; otherwise a two-second alert is shown. The ability name comes from the
 * GameObject's name in Start, so activateAbility must run after Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AbilityButton : MonoBehaviour
{
    public int playerId;
    private O1Controller o1Controller;

    private PlayerInventory playerInventory_1;
    private PlayerInventory playerInventory_2;

    public GameObject alertPopup;
    public Text alertPopupText;

    private string abilityType;

    // Start is called before the first frame update
    void Start()
    {
        playerInventory_1 = GameObject.Find("Player_1").GetComponent<PlayerInventory>();
        playerInventory_2 = GameObject.Find("Player_2").GetComponent<PlayerInventory>();
        o1Controller = GameObject.Find("Oldman1Controller").GetComponent<O1Controller>();

        // Only an object named DashButton gets an ability name; on any other object abilityType
        // stays null, and activateAbility writes null.
        if (gameObject.name == "DashButton")
        {
            abilityType = "dash";
        }
    }

    public void activateAbility()
    {
        if (playerId == 0)
        {
            if (o1Controller.dashUnlocked_1 == true)
            {
                playerInventory_1.activeAbility = abilityType;
            }
            else
            {
                StartCoroutine(NotUnlocked());
            }
        }
        else if (playerId == 1)
        {
            if (o1Controller.dashUnlocked_2 == true)
            {
                playerInventory_2.activeAbility = abilityType;
            }
            else
            {
                StartCoroutine(NotUnlocked());
            }
        }
    }

    private IEnumerator NotUnlocked()
    {
        alertPopupText.text = "Capacité pas débloquée !";
        alertPopup.SetActive(true);

        yield return new WaitForSeconds(2f);

        alertPopup.SetActive(false);
        alertPopupText.text = "";
    }

}
