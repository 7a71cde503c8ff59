/*
 * Toggles each of two players' inventory panels, keeping one opened flag per player; both panels
 * start hidden.
 */
using UnityEngine;

public class InventoryController : MonoBehaviour
{
    public GameObject playerInventory_1;
    public GameObject playerInventory_2;

    private bool opened_1 = false;
    private bool opened_2 = false;

    private void Start()
    {
        playerInventory_1.SetActive(false);
        playerInventory_2.SetActive(false);
    }

    /// <summary>
    /// Player ids other than 0 and 1 change nothing.
    /// </summary>
    public void manageInv(int playerId)
    {
        if (playerId == 0)
        {
            if (opened_1 == true)
            {
                playerInventory_1.SetActive(false);
                opened_1 = false;
            }
            else if (opened_1 == false)
            {
                // openInv only shows the panel, so the flag is kept here.
                openInv(playerId);
                opened_1 = true;
            }

        }
        if (playerId == 1)
        {
            if (opened_2 == true)
            {
                playerInventory_2.SetActive(false);
                opened_2 = false;
            }
            else if (opened_2 == false)
            {
                openInv(playerId);
                opened_2 = true;
            }
        }

    }

    /// <summary>
    /// Shows the panel for player 0 or 1 without touching the opened flags.
    /// </summary>
    public void openInv(int playerId)
    {
        if (playerId == 0)
        {
            playerInventory_1.SetActive(true);

        }
        if (playerId == 1)
        {
            playerInventory_2.SetActive(true);
        }
    }
}
