/*
 * Drives the third shop's two per-player panels. openInv saves the player's body position, sets
 * the backpack buttons from the level-5 and level-6 flags and shows the panel. Update closes the
 * panel when the player moves beyond 0.5 along either axis from that point. Purchase scripts read
 * the prices from here, write the flags and then call setupButtons.
 */
using UnityEngine;

public class O3Controller : MonoBehaviour
{

    public GameObject Oldman3Inventory_1;
    public GameObject Oldman3Inventory_2;
    public GameObject sellButton_1;
    public GameObject sellButton_2;
    public GameObject player1;
    public GameObject player2;
    public GameObject Backpack5Button_1;
    public GameObject Backpack5Button_2;
    public GameObject Backpack6Button_1;
    public GameObject Backpack6Button_2;

    /// <summary>
    /// Ore prices for backpack levels 5 and 6, and the money price of the strength potion.
    /// </summary>
    public int backpack5priceOreNormal = 5;
    public int backpack5priceOreRare = 5;
    public int backpack6priceOreNormal = 6;
    public int backpack6priceOreRare = 6;
    public int strengthPotionPrice = 100;

    /// <summary>
    /// Flags ending in _1 are player 0's and those ending in _2 are player 1's.
    /// </summary>
    public bool backpack_level5_1 = false;
    public bool backpack_level5_2 = false;
    public bool backpack_level6_1 = false;
    public bool backpack_level6_2 = false;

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
		// Hidden at start, so the panels appear only through openInv.
		Oldman3Inventory_1.SetActive(false);
		Oldman3Inventory_2.SetActive(false);
	}

	public void openInv(int id)
	{
		if (id == 0)
		{
			// Storing the position at open time measures movement from here, not from any earlier
			// spot.
			lastPos_1 = rb_1.position;
			setupButtons(0);
			Oldman3Inventory_1.SetActive(true);
		}

		if (id == 1)
		{
			lastPos_2 = rb_2.position;
			setupButtons(1);
			Oldman3Inventory_2.SetActive(true);
		}
	}

	// Update is called once per frame
	void Update()
	{
		// More than 0.5 units of x or y offset, either way, from the opening spot closes that player's menu.
		Vector2 movement_1 = rb_1.position - lastPos_1;
		// For instance, (0.5, 0.5) stays open, since neither axis exceeds 0.5, while (-0.7, 0)
		// closes it.
		if (Mathf.Abs(movement_1.x) > threshold || Mathf.Abs(movement_1.y) > threshold)
		{
			Oldman3Inventory_1.SetActive(false);
		}

		Vector2 movement_2 = rb_2.position - lastPos_2;
		if (Mathf.Abs(movement_2.x) > threshold || Mathf.Abs(movement_2.y) > threshold)
		{
			Oldman3Inventory_2.SetActive(false);
		}
	}

	 /// <summary>
	 /// Shows the first backpack level still unbought, or no backpack button once both are owned.
	 /// The level-6 button is untouched until level 5 is owned. Other ids leave everything as is.
	 /// </summary>
	 public void setupButtons(int id)
	 {
		 if (id == 0)
		 {
            if (!backpack_level5_1)
            {
                Backpack5Button_1.SetActive(true);
            }
            else if (!backpack_level6_1 && backpack_level5_1)
            {
                // Level 5 owned and level 6 not: the level-6 button takes the level-5 button's
                // place.
                Backpack5Button_1.SetActive(false);
                Backpack6Button_1.SetActive(true);
            }
            else
            {
                Backpack5Button_1.SetActive(false);
                Backpack6Button_1.SetActive(false);
            }
        }
        if (id == 1)
        {
            if (!backpack_level5_2)
             {
                 Backpack5Button_2.SetActive(true);
             }
             else if (!backpack_level6_2 && backpack_level5_2)
             {
                 Backpack5Button_2.SetActive(false);
                 Backpack6Button_2.SetActive(true);
             }
             else
             {
                 Backpack5Button_2.SetActive(false);
                 Backpack6Button_2.SetActive(false);
             }
        }
	 }

}
