/*
 * Tracks a player's ores and the capacity they use against maxShards from PlayerController on the
 * same object. Update recomputes the weighted total each frame and writes it, with the raw counts,
 * to the UI texts. giveShard adds ores only when the resulting value stays within capacity, and
 * otherwise shows a two-second alert.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class OreCounter : MonoBehaviour
{
    /// <summary>
    /// Weighted total recomputed every frame; other scripts read it as the sale value.
    /// </summary>
    public int shardCounter;
    public int oreNormal;
    public int oreRare;

    /// <summary>
    /// Capacity weight of one ore of each kind.
    /// </summary>
    public int oreValueNormal = 5;
    public int oreValueRare = 10;

    public Text shardCountText;
    public Text shardCountNormalText;
    public Text shardCountRareText;
    private PlayerController playerController;
    private DamageController damageController;

    public GameObject alertPopup;
    public Text alertPopupText;
    // Start is called before the first frame update
    void Start()
    {
        // PlayerController must sit on the same object, since Update and giveShard both read
        // maxShards through it.
        playerController = GetComponent<PlayerController>();
    }

    // Update is called once per frame
    void Update()
    {
        // For example, 3 normal and 2 rare give 3*5 + 2*10 = 35.
        shardCounter = oreNormal * oreValueNormal + oreRare * oreValueRare;
        // A total below 1 is shown as 0, so a negative sum never appears.
        if (shardCounter < 1) shardCountText.text = "0/" + playerController.maxShards;
        else shardCountText.text = shardCounter.ToString() + "/" + playerController.maxShards;

        shardCountNormalText.text = oreNormal.ToString();
        shardCountRareText.text = oreRare.ToString();
    }

    public void giveShard(string type, int amount)
    {
        // Each check weighs only its own kind plus the new amount. With 3 normal, an amount of 2
        // and maxShards 20, (3+2)*5 = 25 exceeds 20, so nothing is added.
        int ores = (oreNormal + amount) * oreValueNormal;
        int rares = (oreRare + amount) * oreValueRare;
        if (type == "normal")
        {
            // Reaching maxShards exactly is allowed; only exceeding it shows the popup. Type
            // strings other than "normal" or "rare" add nothing.
            if (ores > playerController.maxShards) {StartCoroutine(popup());}
            else
            {
            oreNormal += amount;
        }
        }
        if (type == "rare")
        {
            if (rares > playerController.maxShards) {StartCoroutine(popup()); }
            else
            {
            oreRare += amount;
        }
    }
    }
    IEnumerator popup()
    {
        alertPopupText.text = "Maximum atteint !\nVendez ou achetez \ndes améliorations";
        alertPopup.SetActive(true);
        yield return new WaitForSeconds(2f);
        alertPopup.SetActive(false);
        alertPopupText.text = "";
    }
}
