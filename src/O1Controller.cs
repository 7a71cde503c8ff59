/*
 * Keeps one shop panel per player and decides which upgrade buttons it shows. openInv records
 * where the player's Rigidbody2D stands, refreshes that player's buttons and activates the panel.
 * Update closes the panel once the body drifts more than 0.5 on either axis from that recorded
 * point. Prices and the bought flags are public fields that purchase scripts read and set before
 * calling setupButtons again.
 */
using Rewired;
using UnityEngine;

public class O1Controller : MonoBehaviour
{

    public GameObject Oldman1Inventory_1;
    public GameObject Oldman1Inventory_2;
    public GameObject sellButton_1;
    public GameObject sellButton_2;
    public GameObject player1;
    public GameObject player2;
    public GameObject Backpack1Button_1;
    public GameObject Backpack1Button_2;
    public GameObject Backpack2Button_1;
    public GameObject Backpack2Button_2;
    public GameObject DashButton_1;
    public GameObject DashButton_2;

    /// <summary>
    /// Ore prices for the two backpack levels and the dash, plus the money price of the heal
    /// potion. All are editable in the inspector.
    /// </summary>
    public int backpack1priceOreNormal = 1;
    public int backpack1priceOreRare = 1;
    public int backpack2priceOreNormal = 2;
    public int backpack2priceOreRare = 2;
    public int dashPriceOreNormal = 3;
    public int dashPriceOreRare = 3;
    public int healPotionPrice = 100;

    /// <summary>
    /// Per-player flags (suffix _1 for player 0, _2 for player 1). setupButtons reads them to
    /// decide what to display.
    /// </summary>
    public bool backpack_level1_1 = false;
    public bool backpack_level1_2 = false;
    public bool backpack_level2_1 = false;
    public bool backpack_level2_2 = false;
    public bool dashUnlocked_1 = false;
    public bool dashUnlocked_2 = false;

    private Vector2 lastPos_1;
    private Vector2 lastPos_2;
    private Rigidbody2D rb_1;
    private Rigidbody2D rb_2;

    /// <summary>
    /// Per-axis distance, in world units, that closes an open panel.
    /// </summary>
    private float threshold = 0.5f;

    private void Start()
    {
        // Both players' bodies must exist before Update runs, because Update reads them every
        // frame even when no panel is open.
        rb_1 = player1.GetComponent<Rigidbody2D>();
        rb_2 = player2.GetComponent<Rigidbody2D>();
        lastPos_1 = rb_1.position;
        lastPos_2 = rb_2.position;
        // Both panels start hidden, so Update's closing checks only matter after openInv.
        Oldman1Inventory_1.SetActive(false);
        Oldman1Inventory_2.SetActive(false);
    }

    public void openInv(int id)
    {
        if (id == 0)
        {
            // Resetting the anchor here keeps movement made before opening from closing the panel
            // on the next frame.
            lastPos_1 = rb_1.position;
            // Buttons are arranged before activation, so the panel never shows stale choices.
            setupButtons(0);
            Oldman1Inventory_1.SetActive(true);
        }

        if (id == 1)
        {

            lastPos_2 = rb_2.position;
            setupButtons(1);
            Oldman1Inventory_2.SetActive(true);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Compares the size of the x and y offsets from the opening position, each against 0.5
        // units, on every frame.
        Vector2 movement_1 = rb_1.position - lastPos_1;
        // Because each axis is tested alone, a diagonal shift of (0.4, 0.4), about 0.57 in length,
        // keeps the panel open, while (0.6, 0) closes it.
        if (Mathf.Abs(movement_1.x) > threshold || Mathf.Abs(movement_1.y) > threshold)
        {
            Oldman1Inventory_1.SetActive(false);
        }

        Vector2 movement_2 = rb_2.position - lastPos_2;
        if (Mathf.Abs(movement_2.x) > threshold || Mathf.Abs(movement_2.y) > threshold)
        {
            Oldman1Inventory_2.SetActive(false);
        }
    }

    /// <summary>
    /// Shows the next backpack level not yet bought. The level-2 button is only touched once level
    /// 1 is bought, so before that it keeps its scene state. The dash button shows until the dash
    /// is unlocked. Ids other than 0 or 1 change nothing.
    /// </summary>
    public void setupButtons(int id)
    {
        if (id == 0)
        {
            if (!backpack_level1_1)
            {
                Backpack1Button_1.SetActive(true);
            }
            else if(!backpack_level2_1 && backpack_level1_1)
            {
                // Level 1 bought but level 2 not: swap to the level-2 button.
                Backpack1Button_1.SetActive(false);
                Backpack2Button_1.SetActive(true);
            }
            else
            {
                // Both levels bought: neither backpack button is offered.
                Backpack1Button_1.SetActive(false);
                Backpack2Button_1.SetActive(false);
            }

            // The dash choice is independent of backpack progress.
            if (!dashUnlocked_1)
            {
                DashButton_1.SetActive(true);
            }
            else
            {
                DashButton_1.SetActive(false);
            }
        }
        if (id == 1)
        {
            if (!backpack_level1_2)
            {
                Backpack1Button_2.SetActive(true);
            }
            else if (!backpack_level2_2 && backpack_level1_2)
            {
                Backpack1Button_2.SetActive(false);
                Backpack2Button_2.SetActive(true);
            }
            else
            {
                Backpack1Button_2.SetActive(false);
                Backpack2Button_2.SetActive(false);
            }

            if (!dashUnlocked_2)
            {
                DashButton_2.SetActive(true);
            }
            else
            {
                DashButton_2.SetActive(false);
            }
        }
    }

}
