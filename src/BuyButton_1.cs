/*
 * Shop buttons that let player 0 or player 1 spend ores on backpack upgrades or dash, and money on
 * heal potions. Prices and unlock flags live on the O1Controller found in Start, while ores,
 * money, shard capacity and potion counts live on components of the Player_1 and Player_2 objects.
 * A successful ore purchase deducts both ore kinds, sets the matching flag, moves UI focus to
 * sellButton and asks O1Controller to set up the buttons for that player. A failed purchase shows
 * a timed alert. Start must run before any purchase handler.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class BuyButton_1 : MonoBehaviour
{
    /// <summary>
    /// Chooses which player's components a purchase reads and changes: 0 is Player_1 and 1 is
    /// Player_2. Any other value makes every handler do nothing.
    /// </summary>
    public int playerId;
    public GameObject parentButton;
    public GameObject sellButton;

    private GameObject player1;
    private GameObject player2;

    //player1
    private MoneyController player1money;
    private PlayerController player1controller;
    private OreCounter player1orecounter;
    private PlayerInventory player1inventory;
    private DamageController player1damage;

    //player2
    private MoneyController player2money;
    private PlayerController player2controller;
    private OreCounter player2orecounter;
    private PlayerInventory player2inventory;
    private DamageController player2damage;

    private O1Controller O1Controller;
    public GameObject alertPopup;
    public Text alertPopupText;

    /// <summary>
    /// Looks up objects by their exact scene names; if Player_1, Player_2 or Oldman1Controller is
    /// missing, Find returns null and the following GetComponent call throws.
    /// </summary>
    void Start()
    {
        player1 = GameObject.Find("Player_1");
        player2 = GameObject.Find("Player_2");

        player1money = player1.GetComponent<MoneyController>();
        player2money = player2.GetComponent<MoneyController>();
        player1controller = player1.GetComponent<PlayerController>();
        player2controller = player2.GetComponent<PlayerController>();
        player1orecounter = player1.GetComponent<OreCounter>();
        player2orecounter = player2.GetComponent<OreCounter>();
        player1inventory = player1.GetComponent<PlayerInventory>();
        player2inventory = player2.GetComponent<PlayerInventory>();
        player1damage = player1.GetComponent<DamageController>();
        player2damage = player2.GetComponent<DamageController>();

        O1Controller = GameObject.Find("Oldman1Controller").GetComponent<O1Controller>();
    }
    public void Backpack1()
    {
        if (playerId == 0)
        {
            // Both ore counts must cover their prices at once. For example, with prices of 10
            // normal and 2 rare, holding 12 normal and 1 rare fails and nothing is deducted.
            if (player1orecounter.oreNormal >= O1Controller.backpack1priceOreNormal && player1orecounter.oreRare >= O1Controller.backpack1priceOreRare)
            {
                // Raises the shard capacity by 5 before the ores are taken; the check above
                // ensures the counts cannot drop below zero here.
                player1controller.maxShards = player1controller.maxShards + 5;
                player1orecounter.oreNormal = player1orecounter.oreNormal - O1Controller.backpack1priceOreNormal;
                player1orecounter.oreRare = player1orecounter.oreRare - O1Controller.backpack1priceOreRare;
                O1Controller.backpack_level1_1 = true;
                // Sets the UI focus to sellButton so the next navigation input starts there, then
                // lets O1Controller set up its buttons for this player.
                EventSystem.current.SetSelectedGameObject(sellButton);
                O1Controller.setupButtons(playerId);
            }
            else
            {
                StartCoroutine(popupNotEnoughOres());
            }
        }
        // This is a separate if rather than an else-if; because playerId is 0 or 1, at most one
        // branch runs.
        if (playerId == 1)
        {
            if (player2orecounter.oreNormal >= O1Controller.backpack1priceOreNormal && player2orecounter.oreRare >= O1Controller.backpack1priceOreRare)
            {
                player2controller.maxShards = player2controller.maxShards + 5;
                player2orecounter.oreNormal = player2orecounter.oreNormal - O1Controller.backpack1priceOreNormal;
                player2orecounter.oreRare = player2orecounter.oreRare - O1Controller.backpack1priceOreRare;
                // Player 2 has its own unlock flags, so each player's upgrades are tracked
                // independently on the same O1Controller.
                O1Controller.backpack_level1_2 = true;
                EventSystem.current.SetSelectedGameObject(sellButton);
                O1Controller.setupButtons(playerId);
            }
            else
            {
                StartCoroutine(popupNotEnoughOres());
            }
        }
    }

    /// <summary>
    /// Same flow as Backpack1, using the level-2 prices and flag. It also adds 5 to the shard
    /// capacity, so buying both levels gives +10 in total.
    /// </summary>
    public void Backpack2()
    {
        if (playerId == 0)
        {
            if (player1orecounter.oreNormal >= O1Controller.backpack2priceOreNormal && player1orecounter.oreRare >= O1Controller.backpack2priceOreRare)
            {
                player1controller.maxShards = player1controller.maxShards + 5;
                player1orecounter.oreNormal = player1orecounter.oreNormal - O1Controller.backpack2priceOreNormal;
                player1orecounter.oreRare = player1orecounter.oreRare - O1Controller.backpack2priceOreRare;
                O1Controller.backpack_level2_1 = true;
                EventSystem.current.SetSelectedGameObject(sellButton);
                O1Controller.setupButtons(playerId);
            }
            else
            {
                StartCoroutine(popupNotEnoughOres());
            }
        }
        if (playerId == 1)
        {
            if (player2orecounter.oreNormal >= O1Controller.backpack2priceOreNormal && player2orecounter.oreRare >= O1Controller.backpack2priceOreRare)
            {
                player2controller.maxShards = player2controller.maxShards + 5;
                player2orecounter.oreNormal = player2orecounter.oreNormal - O1Controller.backpack2priceOreNormal;
                player2orecounter.oreRare = player2orecounter.oreRare - O1Controller.backpack2priceOreRare;
                O1Controller.backpack_level2_2 = true;
                EventSystem.current.SetSelectedGameObject(sellButton);
                O1Controller.setupButtons(playerId);
            }
            else
            {
                StartCoroutine(popupNotEnoughOres());
            }
        }
    }

    /// <summary>
    /// Unlocks dash for the buying player by setting the flag that AbilityButton checks before
    /// letting that player select dash.
    /// </summary>
    public void DashBuy()
    {
        if (playerId == 0)
        {
            if (player1orecounter.oreNormal >= O1Controller.dashPriceOreNormal && player1orecounter.oreRare >= O1Controller.dashPriceOreRare)
            {
                O1Controller.dashUnlocked_1 = true;
                player1orecounter.oreNormal = player1orecounter.oreNormal - O1Controller.dashPriceOreNormal;
                player1orecounter.oreRare = player1orecounter.oreRare - O1Controller.dashPriceOreRare;
                EventSystem.current.SetSelectedGameObject(sellButton);
                O1Controller.setupButtons(playerId);
            }
            else
            {
                StartCoroutine(popupNotEnoughOres());
            }
        }
        if (playerId == 1)
        {
            if (player2orecounter.oreNormal >= O1Controller.dashPriceOreNormal && player2orecounter.oreRare >= O1Controller.dashPriceOreRare)
            {
                O1Controller.dashUnlocked_2 = true;
                player2orecounter.oreNormal = player2orecounter.oreNormal - O1Controller.dashPriceOreNormal;
                player2orecounter.oreRare = player2orecounter.oreRare - O1Controller.dashPriceOreRare;
                EventSystem.current.SetSelectedGameObject(sellButton);
                O1Controller.setupButtons(playerId);
            }
            else
            {
                StartCoroutine(popupNotEnoughOres());
            }
        }
    }
    //potions

    public void healPotion()
    {
        // Clears any alert still showing before the purchase is tried, so each new attempt starts
        // with the popup hidden.
        alertPopup.SetActive(false);
        alertPopupText.text = "";

        if (playerId == 0)
        {
            // Spends money rather than ores. With money 30 and a price of 25, the player gets one
            // potion and is left with 5; with 20, the alert appears and nothing changes.
            if (player1money.money >= O1Controller.healPotionPrice)
            {
                player1inventory.healPotionAmount++;
                player1money.money -= O1Controller.healPotionPrice;
            }
            else
            {
                StartCoroutine(popupNotEnoughMoney());
            }
        }
        if (playerId == 1)
        {
            if (player2money.money >= O1Controller.healPotionPrice)
            {
                player2inventory.healPotionAmount++;
                player2money.money -= O1Controller.healPotionPrice;
            }
            else
            {
                StartCoroutine(popupNotEnoughMoney());
            }
        }
    }


    //POPUPS
    private IEnumerator popupNotEnoughOres()
    {
        // Shows the alert text for two seconds, then hides the popup and clears its text; each
        // failed attempt starts another such coroutine on this button.
        alertPopupText.text = "Vous n'avez pas assez de minerais !";
        alertPopup.SetActive(true);

        yield return new WaitForSeconds(2f);

        alertPopup.SetActive(false);
        alertPopupText.text = "";
    }

    private IEnumerator popupNotEnoughMoney()
    {
        // Same two-second alert as the ore popup, but with the money message.
        alertPopupText.text = "Vous n'avez pas assez d'argent !";
        alertPopup.SetActive(true);
             
        yield return new WaitForSeconds(2f);

        alertPopup.SetActive(false);
        alertPopupText.text = "";
    }
}
