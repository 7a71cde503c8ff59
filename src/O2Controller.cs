/*
 * Runs the per-player panels of the second shop. openInv stores the player's position, arranges
 * the backpack buttons from the level-3 and level-4 flags and shows the panel. Update hides the
 * panel after more than 0.5 of movement along x or y from that spot. Purchase scripts read the
 * prices here, set the flags and call setupButtons again.
 */
using UnityEngine;

public class O2Controller : MonoBehaviour
{

    public GameObject Oldman2Inventory_1;
    public GameObject Oldman2Inventory_2;
    public GameObject sellButton_1;
    public GameObject sellButton_2;
    public GameObject player1;
    public GameObject player2;
    public GameObject Backpack3Button_1;
    public GameObject Backpack3Button_2;
    public GameObject Backpack4Button_1;
    public GameObject Backpack4Button_2;

    /// <summary>
    /// Ore prices for backpack levels 3 and 4, and the money price of the speed potion.
    /// </summary>
    public int backpack3priceOreNormal = 3;
    public int backpack3priceOreRare = 3;
    public int backpack4priceOreNormal = 4;
    public int backpack4priceOreRare = 4;
    public int speedPotionPrice = 100;

    /// <summary>
    /// Flags ending in _1 belong to player 0 and those ending in _2 to player 1.
    /// </summary>
    public bool backpack_level3_1 = false;
    public bool backpack_level3_2 = false;
    public bool backpack_level4_1 = false;
    public bool backpack_level4_2 = false;

	private Vector2 lastPos_1;
	private Vector2 lastPos_2;
	private Rigidbody2D rb_1;
	private Rigidbody2D rb_2;

	private float threshold = 0.5f;

	// Start is called before the first frame update
	void Start()
	{
		rb_1 = player1.GetComponent<Rigidbody2D>();
		rb_2 = player2.GetComponent<Rigidbody2D>();
		lastPos_1 = rb_1.position;
		lastPos_2 = rb_2.position;
		// Panels begin hidden; only openInv shows them.
		Oldman2Inventory_1.SetActive(false);
		Oldman2Inventory_2.SetActive(false);
	}

	public void openInv(int id)
	{
		if (id == 0)
		{
			// Re-anchoring on open keeps earlier movement from closing the panel at once.
			lastPos_1 = rb_1.position;
			setupButtons(0);
			Oldman2Inventory_1.SetActive(true);
		}

		if (id == 1)
		{
			lastPos_2 = rb_2.position;
			setupButtons(1);
			Oldman2Inventory_2.SetActive(true);
		}
	}

	// Update is called once per frame
	void Update()
	{
		// Closes the menu once the x or y offset from the opening spot exceeds 0.5 either way.
		Vector2 movement_1 = rb_1.position - lastPos_1;
		// An offset of (0.3, 0.45) keeps the panel open, while (0.51, 0) or (0, -0.51) closes it.
		if (Mathf.Abs(movement_1.x) > threshold || Mathf.Abs(movement_1.y) > threshold)
		{
			Oldman2Inventory_1.SetActive(false);
		}

		Vector2 movement_2 = rb_2.position - lastPos_2;
		if (Mathf.Abs(movement_2.x) > threshold || Mathf.Abs(movement_2.y) > threshold)
		{
			Oldman2Inventory_2.SetActive(false);
		}
	}

	 /// <summary>
	 /// Offers level 3 until it is bought, then level 4, then neither. The level-4 button keeps its
	 /// scene state until level 3 is bought. Ids other than 0 and 1 do nothing.
	 /// </summary>
	 public void setupButtons(int id)
	 {
		 if (id == 0)
		 {
            if (!backpack_level3_1)
            {
                Backpack3Button_1.SetActive(true);
            }
            else if (!backpack_level4_1 && backpack_level3_1)
            {
                // Level 3 owned and level 4 not: replace the level-3 button with the level-4
                // button.
                Backpack3Button_1.SetActive(false);
                Backpack4Button_1.SetActive(true);
            }
            else
            {
                Backpack3Button_1.SetActive(false);
                Backpack4Button_1.SetActive(false);
            }
        }
        if (id == 1)
        {
            if (!backpack_level3_2)
             {
                 Backpack3Button_2.SetActive(true);
             }
             else if (!backpack_level4_2 && backpack_level3_2)
             {
                 Backpack3Button_2.SetActive(false);
                 Backpack4Button_2.SetActive(true);
             }
             else
             {
                 Backpack3Button_2.SetActive(false);
                 Backpack4Button_2.SetActive(false);
             }
        }
	 }

}
