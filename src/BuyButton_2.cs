/*
 * Runs one player's purchases in the second shop. Start looks up both players' money, ore,
 * controller and inventory components on the scene objects Player_1 and Player_2, and the shop's
 * O2Controller on Oldman2Controller. playerId picks which player a purchase reads and changes. A
 * backpack purchase checks both ore counts against the prices on O2Controller, then takes the
 * ores, raises maxShards by 5, sets the bought flag and has O2Controller.setupButtons refresh that
 * player's buttons. The potion is paid with money instead. A failed check shows a message on
 * alertPopup for two seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class BuyButton_2 : MonoBehaviour
{
    /// <summary>
    /// 0 means Player_1 and 1 means Player_2; any other value makes every purchase method here do
    /// nothing.
    /// </summary>
    public int playerId;
    public GameObject parentButton;
    /// <summary>
    /// Gets the UI selection after a backpack purchase, before setupButtons hides the button that
    /// was just pressed.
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
	/// Holds the prices and the per-player bought flags; purchases both read and write them on this
	/// one component.
	/// </summary>
	private O2Controller O2Controller;

    public GameObject alertPopup;
	public Text alertPopupText;

    // Start is called before the first frame update
    void Start()
    {
		// GameObject.Find returns null when no active object has this name, and the GetComponent
		// calls below would then throw.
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

		// The purchase methods all read prices from this lookup, so Start must have run before any
		// button is pressed.
		O2Controller = GameObject.Find("Oldman2Controller").GetComponent<O2Controller>();
    }

    public void Backpack3()
    {
    	if(playerId == 0)
    	{
    		// Both ore kinds must reach their price. With both prices at 3, holding 5 normal and 2
    		// rare fails and shows the popup without spending anything.
    		if(player1orecounter.oreNormal >= O2Controller.backpack3priceOreNormal && player1orecounter.oreRare >= O2Controller.backpack3priceOreRare){
				player1controller.maxShards += 5;
	    		player1orecounter.oreNormal -= O2Controller.backpack3priceOreNormal;
	    		player1orecounter.oreRare -= O2Controller.backpack3priceOreRare;
	    		// The flag must be set before setupButtons runs, so that it hides the level-3
	    		// button and shows the level-4 one.
	    		O2Controller.backpack_level3_1 = true;
				// Moving the selection to the sell button first keeps it off a button that
				// setupButtons is about to deactivate.
				EventSystem.current.SetSelectedGameObject(sellButton);
				O2Controller.setupButtons(playerId);
			}
	    	else
			{
				StartCoroutine(popupNotEnoughOres());
			}
    	}

    	if(playerId == 1)
    	{
    		if(player2orecounter.oreNormal >= O2Controller.backpack3priceOreNormal && player2orecounter.oreRare >= O2Controller.backpack3priceOreRare){
				player2controller.maxShards += 5;
	    		player2orecounter.oreNormal -= O2Controller.backpack3priceOreNormal;
	    		player2orecounter.oreRare -= O2Controller.backpack3priceOreRare;
	    		O2Controller.backpack_level3_2 = true;
				EventSystem.current.SetSelectedGameObject(sellButton);
				O2Controller.setupButtons(playerId);
			}
	    	else
			{
				StartCoroutine(popupNotEnoughOres());
			}
    	}
    }


    public void Backpack4()
    {
    	if(playerId == 0)
    	{
    		// These are the same steps as Backpack3, with the level-4 prices. Once this flag is
    		// set, setupButtons hides both backpack buttons for this player.
    		if(player1orecounter.oreNormal >= O2Controller.backpack4priceOreNormal && player1orecounter.oreRare >= O2Controller.backpack4priceOreRare){
				player1controller.maxShards += 5;
	    		player1orecounter.oreNormal -= O2Controller.backpack4priceOreNormal;
	    		player1orecounter.oreRare -= O2Controller.backpack4priceOreRare;
	    		O2Controller.backpack_level4_1 = true;
				EventSystem.current.SetSelectedGameObject(sellButton);
				O2Controller.setupButtons(playerId);
			}
	    	else
			{
				StartCoroutine(popupNotEnoughOres());
			}
    	}

    	if(playerId == 1)
    	{
    		if(player2orecounter.oreNormal >= O2Controller.backpack4priceOreNormal && player2orecounter.oreRare >= O2Controller.backpack4priceOreRare){
				player2controller.maxShards += 5;
	    		player2orecounter.oreNormal -= O2Controller.backpack4priceOreNormal;
	    		player2orecounter.oreRare -= O2Controller.backpack4priceOreRare;
	    		O2Controller.backpack_level4_2 = true;
				EventSystem.current.SetSelectedGameObject(sellButton);
				O2Controller.setupButtons(playerId);
			}
	    	else
			{
				StartCoroutine(popupNotEnoughOres());
			}
    	}
    }



   		public void speedPotion()
	{
			// Hides any popup still showing and blanks its text before this attempt.
			alertPopup.SetActive(false);
			alertPopupText.text = "";
			if (playerId == 0)
			{
				// Having exactly the price is enough: with a price of 100 and 100 money, the count
				// rises by one and money drops to 0.
				if (player1money.money >= O2Controller.speedPotionPrice)
				{
					player1inventory.speedPotionAmount++;
					player1money.money -= O2Controller.speedPotionPrice;
					
				}
				else
				{
					StartCoroutine(popupNotEnoughMoney());
				}
			}

			if (playerId == 1)
			{
				if (player2money.money >= O2Controller.speedPotionPrice)
				{
					player2inventory.speedPotionAmount++;
					player2money.money -= O2Controller.speedPotionPrice;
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
		// Shows the message, waits two seconds of scaled game time, then hides the popup and
		// empties its text.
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
