/*
 * Reads one Rewired player's button presses each frame and dispatches them to the player's own
 * components and to the scene's GameController and InventoryController. GetInput stores only this
 * frame's button-down edges, so holding a button triggers its action once. ProcessInput then runs
 * each pressed action in a fixed order, several in one frame if several were pressed.
 */
using Rewired;
using UnityEngine;

public class InputController : MonoBehaviour
{
    public int playerId = 0;
    private bool attack;
    private bool interact;
    private bool pause;
    private bool openInventory;
    private bool potion;
    private bool ability;

    private Rewired.Player player;

    private PlayerController playerController;
    private GameObject inventoryManager;
    private Interaction interaction;
    private GameObject gameController;
    private Hotbar hotbar;

    private void Awake()
    {
        // The Rewired player is looked up once here, so playerId must be set before Awake; later
        // changes have no effect.
        player = ReInput.players.GetPlayer(playerId);
        playerController = GetComponent<PlayerController>();
        interaction = GetComponent<Interaction>();
        hotbar = GetComponent<Hotbar>();

        gameController = GameObject.Find("GameController");
        inventoryManager = GameObject.Find("InventoryManager");
    }

    private void Update()
    {
        GetInput();
        ProcessInput();
    }

    private void GetInput ()
    {
        attack = player.GetButtonDown("Attack");
        interact = player.GetButtonDown("Interact");
        pause = player.GetButtonDown("Pause");
        openInventory = player.GetButtonDown("Inventory");
        potion = player.GetButtonDown("Potion");
        ability = player.GetButtonDown("Ability");
    }
    private void ProcessInput()
    {
        if (attack == true)
        {
            playerController.Attack();
        }

        if (interact == true)
        {
            interaction.Interacting();
        }

        if (pause == true)
        {
            // Either player's Pause button toggles the same shared pause state.
            gameController.GetComponent<GameController>().pauseGame();
        }

        if (openInventory == true)
        {
            inventoryManager.GetComponent<InventoryController>().manageInv(playerId);
        }

        if (potion == true)
        {
            hotbar.usePotion();
        }

        if (ability == true)
        {
            hotbar.useAbility();
        }
    }
}
