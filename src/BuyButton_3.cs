/*
 * Runs one player's purchases in the third shop, in the same way as the second shop's buttons but
 * against O3Controller on Oldman3Controller. Start caches both players' components from Player_1
 * and Player_2, and playerId picks which player is charged. A backpack purchase needs both ore
 * counts to reach the prices. It then deducts them, adds 5 to maxShards, records the level flag
 * and calls setupButtons to update the visible upgrade buttons. The strength potion costs money. A
 * shortfall shows a two-second message on alertPopup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class BuyButton_3 : MonoBehaviour
{
    /// <summary>
    /// Only 0 (Player_1) and 1 (Player_2) trigger anything; other values leave every purchase
    /// method here inert.
    /// </summary>
    public int playerId;
    public GameObject parentButton;
    /// <summary>
    /// Takes the UI selection after a backpack is bought, so focus leaves the button that
    /// setupButtons then deactivates.
    /// </summary>
    public GameObject sellButton;

    private GameObject player1;
	private GameObject player2;
	private MoneyController player1money;
	private MoneyController player2money;
	private PlayerController player1controller;
	private PlayerController player2controller;
	private OreCounter player1orecounter;
	private OreCounter player2orecounter;
	private PlayerInventory player1inventory;
	private PlayerInventory player2inventory;
	private DamageController player1damage;
	private DamageController player2damage;
	/// <summary>
	/// Holds the prices and the per-player level flags that purchases read and set.
	/// </summary>
	private O3Controller O3Controller;

    public GameObject alertPopup;
	public Text alertPopupText;

    // Start is called before the first frame update
    void Start()
    {
		// If either player object is missing or inactive, Find yields null and the following
		// GetComponent calls throw.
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

		// Every purchase method reads prices through this reference, so it relies on Start having
		// already run.
		O3Controller = GameObject.Find("Oldman3Controller").GetComponent<O3Controller>();
    }

    public void Backpack5()
    {
    	if(playerId == 0)
    	{
    		// With prices 5 and 5, holding 6 normal and 5 rare passes, leaving 1 normal and 0
    		// rare. Holding 4 normal fails, and nothing is deducted.
    		if(player1orecounter.oreNormal >= O3Controller.backpack5priceOreNormal && player1orecounter.oreRare >= O3Controller.backpack5priceOreRare){
				player1controller.maxShards += 5;
	    		player1orecounter.oreNormal -= O3Controller.backpack5priceOreNormal;
	    		player1orecounter.oreRare -= O3Controller.backpack5priceOreRare;
	    		// Setting the flag before setupButtons makes it hide the level-5 button and reveal
	    		// the level-6 button.
	    		O3Controller.backpack_level5_1 = true;
				// Moves the selection ahead of the refresh so it never rests on a button being
				// turned off.
				EventSystem.current.SetSelectedGameObject(sellButton);
				O3Controller.setupButtons(playerId);
			}
	    	else
			{
				StartCoroutine(popupNotEnoughOres());
			}
    	}

    	if(playerId == 1)
    	{
    		if(player2orecounter.oreNormal >= O3Controller.backpack5priceOreNormal && player2orecounter.oreRare >= O3Controller.backpack5priceOreRare){
				player2controller.maxShards += 5;
	    		player2orecounter.oreNormal -= O3Controller.backpack5priceOreNormal;
	    		player2orecounter.oreRare -= O3Controller.backpack5priceOreRare;
	    		O3Controller.backpack_level5_2 = true;
				EventSystem.current.SetSelectedGameObject(sellButton);
				O3Controller.setupButtons(playerId);
			}
	    	else
			{
				StartCoroutine(popupNotEnoughOres());
			}
    	}
    }


    public void Backpack6()
    {
    	if(playerId == 0)
    	{
    		// This mirrors Backpack5 with the level-6 prices. After this flag is set, setupButtons
    		// turns off both backpack buttons for this player.
    		if(player1orecounter.oreNormal >= O3Controller.backpack6priceOreNormal && player1orecounter.oreRare >= O3Controller.backpack6priceOreRare){
				player1controller.maxShards += 5;
	    		player1orecounter.oreNormal -= O3Controller.backpack6priceOreNormal;
	    		player1orecounter.oreRare -= O3Controller.backpack6priceOreRare;
	    		O3Controller.backpack_level6_1 = true;
				EventSystem.current.SetSelectedGameObject(sellButton);
				O3Controller.setupButtons(playerId);
			}
	    	else
			{
				StartCoroutine(popupNotEnoughOres());
			}
    	}

    	if(playerId == 1)
    	{
    		if(player2orecounter.oreNormal >= O3Controller.backpack6priceOreNormal && player2orecounter.oreRare >= O3Controller.backpack6priceOreRare){
				player2controller.maxShards += 5;
	    		player2orecounter.oreNormal -= O3Controller.backpack6priceOreNormal;
	    		player2orecounter.oreRare -= O3Controller.backpack6priceOreRare;
	    		O3Controller.backpack_level6_2 = true;
				EventSystem.current.SetSelectedGameObject(sellButton);
				O3Controller.setupButtons(playerId);
			}
	    	else
			{
				StartCoroutine(popupNotEnoughOres());
			}
    	}
    }



   		public void strengthPotion()
	{
			// Clears any popup left on screen before this attempt.
			alertPopup.SetActive(false);
			alertPopupText.text = "";
			if (playerId == 0)
			{
				// Money equal to the price is accepted: 100 against a price of 100 buys one potion
				// and leaves 0.
				if (player1money.money >= O3Controller.strengthPotionPrice)
				{
					player1inventory.strengthPotionAmount++;
					player1money.money -= O3Controller.strengthPotionPrice;
					
				}
				else
				{
					StartCoroutine(popupNotEnoughMoney());
				}
			}

			if (playerId == 1)
			{
				if (player2money.money >= O3Controller.strengthPotionPrice)
				{
					player2inventory.strengthPotionAmount++;
					player2money.money -= O3Controller.strengthPotionPrice;
				}
				else
				{
					StartCoroutine(popupNotEnoughMoney());
				}
			}
		
		
	}


	// Pop Up Functions
    IEnumerator popupNotEnoughOres()
	{
		// Shows the text, waits two seconds of scaled time, then hides the popup and empties the
		// text.
		alertPopupText.text = "Vous n'avez pas assez de minerais !";
		alertPopup.SetActive(true);
		yield return new WaitForSeconds(2f);
		alertPopup.SetActive(false);
		alertPopupText.text = "";
	}

	IEnumerator popupNotEnoughMoney()
	{
		alertPopupText.text = "Vous n'avez pas assez d'argent !";
		alertPopup.SetActive(true);
		yield return new WaitForSeconds(2f);
		alertPopup.SetActive(false);
		alertPopupText.text = "";
	}
}
