/*
 * Converts a player's ores into money and score. Start caches both players' OreCounter and
 * MoneyController and the ScoreController on GameController. Sell(id) takes shardCounter,
 * multiplies it by that player's multiplier for money and by 10 again for score, and zeroes the
 * ore counts. It then shows a two-second alert when there was nothing to sell.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SellShards : MonoBehaviour {

	private OreCounter shardCount_1;
	private OreCounter shardCount_2;
	private MoneyController moneyController_1;
	private MoneyController moneyController_2;
	private GameObject player_1;
	private GameObject player_2;
	public GameObject alertPopup1;
	public Text alertPopupText1;
	public GameObject alertPopup2;
	public Text alertPopupText2;
	private ScoreController scoreController;
	private int money_1;
	private int money_2;
	/// <summary>
	/// Money per unit of shardCounter, set separately for each player.
	/// </summary>
	public int multiplier_1 = 2;
	public int multiplier_2 = 2;
	/// <summary>
	/// Public copy of the value taken in the last sale for each player.
	/// </summary>
	public int shards_1 = 0;
	public int shards_2 = 0;


	// Use this for initialization
	void Start()
	{
		player_1 = GameObject.Find("Player_1");
		player_2 = GameObject.Find("Player_2");
		shardCount_1 = player_1.GetComponent<OreCounter>();
		shardCount_2 = player_2.GetComponent<OreCounter>();
		moneyController_1 = player_1.GetComponent<MoneyController>();
		moneyController_2 = player_2.GetComponent<MoneyController>();
		scoreController = GameObject.Find("GameController").GetComponent<ScoreController>();
	}

	public void Sell(int id)
	{
		if (id == 0)
		{
			// The OreCounter is fetched again on every sale rather than relying only on the one
			// cached in Start.
			shardCount_1 = player_1.GetComponent<OreCounter>();
			shards_1 = shardCount_1.shardCounter;
			// For example, 2 normal and 1 rare make shardCounter 2*5 + 1*10 = 20, which gives
			// money 40 and score "400".
			money_1 = shards_1 * multiplier_1;
			moneyController_1.UpdateMoney(money_1);
			int score = money_1 * 10;
			scoreController.updateScore(0, score.ToString());
			// Only the counts are zeroed here; OreCounter's own Update brings shardCounter down to
			// 0 on its next frame.
			shardCount_1.oreNormal = 0;
			shardCount_1.oreRare = 0;
			Debug.Log("Shards sold!");
			// An empty sale still passes 0 to UpdateMoney and updateScore before the alert
			// appears.
			if(shards_1 <= 0) StartCoroutine(popupNothingToSell1());
		}

		if (id == 1)
		{
			shardCount_2 = player_2.GetComponent<OreCounter>();
			shards_2 = shardCount_2.shardCounter;
			money_2 = shards_2 * multiplier_2;
			moneyController_2.UpdateMoney(money_2);
			int score = money_2 * 10;
			scoreController.updateScore(1, score.ToString());
			shardCount_2.oreNormal = 0;
			shardCount_2.oreRare = 0;
			Debug.Log("Shards sold!");
			if(shards_2 <= 0) StartCoroutine(popupNothingToSell2());
		}
	}

	/// <summary>
	/// Player one's alert stays up for two seconds of scaled time, then it is hidden and emptied.
	/// </summary>
	IEnumerator popupNothingToSell1()
	{
		alertPopupText1.text = "Vous n'avez rien à vendre !";
		alertPopup1.SetActive(true);
		yield return new WaitForSeconds(2f);
		alertPopup1.SetActive(false);
		alertPopupText1.text = "";
	}

	IEnumerator popupNothingToSell2()
	{
		alertPopupText2.text = "Vous n'avez rien à vendre !";
		alertPopup2.SetActive(true);
		yield return new WaitForSeconds(2f);
		alertPopup2.SetActive(false);
		alertPopupText2.text = "";
	}
}
