/*
 * Builds the two scenes by hand: BuildMenu and BuildGame are registered with Engine and run each
 * time their scene loads. They create objects and wire the game's scripts through public fields,
 * or through SetField for fields named by a string. Each builder first empties buttons and panels,
 * then records every button's click action and every panel so Host.Click and Host.Show can reach
 * them. The popups, popupTexts and healths arrays are filled per player in BuildGame's first loop
 * and read later by Buy and Show, so that loop must run before any shop button is made.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

/// <summary>
/// The scenes "Menu" and "Game", built as the Unity scenes hold them: the game's scripts on plain
/// objects, blank prefabs, and each UI button's onClick calls.
/// </summary>
public partial class Host
{
    /// <summary>
    /// Holds one alert popup and its text per player, indexed 0 and 1. They are shared by
    /// OreCounter, Hotbar, the buy scripts and the sell scripts.
    /// </summary>
    private GameObject[] popups;
    private Text[] popupTexts;
    private Stat[] healths;

    private void BuildMenu()
    {
        // A load drops the old scene's objects, so their entries are cleared before new ones are
        // recorded.
        buttons.Clear();
        panels.Clear();
        GameObject menu = Make("Menu");
        LoadGame loadGame = menu.AddComponent<LoadGame>();
        SoundController sound = menu.AddComponent<SoundController>();
        sound.click = Make("Click").AddComponent<AudioSource>();
        Button("Play", menu, v => { sound.ClickButton(); loadGame.startGame(); });
    }

    private void BuildGame()
    {
        buttons.Clear();
        panels.Clear();

        // Prefabs, blank.
        GameObject healLoot = Prefab("HealLoot", "Heal", 0.6f);
        healLoot.AddComponent<HealLoot>();
        // An enemy gets 2 health and the heal loot with a regen amount of 1. The boss below uses
        // the same loot with 3 and gets 5 health.
        GameObject enemy = Prefab("Enemy", "Hostile", 0.8f);
        EnnemyController ennemyController = enemy.AddComponent<EnnemyController>();
        ennemyController.type = "melee";
        ennemyController.loot = healLoot;
        ennemyController.lootRegenAmount = 1;
        enemy.AddComponent<EntityHealth>().entityHealth = 2;
        enemy.AddComponent<Animator>();
        // The boss is made with GameObject.Prefab directly, not through Prefab, so it gets no box
        // here; its capsule is a 2 by 2 trigger.
        GameObject boss = GameObject.Prefab("Boss");
        boss.tag = "Hostile";
        BossController bossController = boss.AddComponent<BossController>();
        bossController.loot = healLoot;
        bossController.lootRegenAmount = 3;
        boss.AddComponent<BossWeapon>();
        CapsuleCollider2D weapon = boss.AddComponent<CapsuleCollider2D>();
        weapon.isTrigger = true;
        weapon.size = new Vector2(2, 2);
        boss.AddComponent<EntityHealth>().entityHealth = 5;
        boss.AddComponent<Animator>();
        GameObject tombstone = Prefab("Tombstone", "Tombstone", 0.8f);
        tombstone.AddComponent<Tombstone>();

        // Spawn points first, so that an enemy stands when the players start.
        Make("EnemySpawnPoint", null, 0, -10, "EnemySpawnPoint").AddComponent<RandomSpawning>().Enemy = enemy;
        Make("BossSpawnPoint", null, 20, 0, "BossSpawnPoint").AddComponent<RandomBossSpawning>().Boss = boss;

        // Timer looks up GameController with GetComponent on its own object in Start, so both must
        // stay on this one object.
        GameObject game = Make("GameController");
        SceneLoader sceneLoader = game.AddComponent<SceneLoader>();
        game.AddComponent<Timer>();
        GameController gameController = game.AddComponent<GameController>();
        ScoreController score = game.AddComponent<ScoreController>();
        PotionController potions = game.AddComponent<PotionController>();

        // Screens.
        GameObject hud = Make("HUD");
        // The pause, options and end panels start hidden as children of HUD, so Show lists them as
        // HUD/Pause and so on.
        GameObject pause = Panel("Pause", hud, false);
        GameObject options = Panel("Options", hud, false);
        GameObject end = Panel("End", hud, false);
        SetVolume volume = options.AddComponent<SetVolume>();
        volume.mixer = new AudioMixer();
        gameController.pausePanel = pause;
        gameController.configCanvas = options;
        gameController.endCanvas = end;
        gameController.winnerText = Label("Winner", end);
        gameController.resumeButton = Button("Resume", pause, v => gameController.pauseGame());
        // These lambdas play the part of a button's onClick list. Besides the script call they
        // show and hide panels themselves: Options swaps the pause panel for the options panel,
        // and Back hides the options panel.
        Button("Options", pause, v => { gameController.optionMenu(); options.SetActive(true); pause.SetActive(false); });
        Button("Restart", pause, v => sceneLoader.LoadGameScene());
        Button("Quit", pause, v => sceneLoader.QuitGame());
        // The click value goes straight to SetVolume, so "click Volume -20" passes -20, while a
        // bare click passes 1.
        Button("Volume", options, v => volume.SetLevel(v));
        Button("Back", options, v => { gameController.optionMenu(); options.SetActive(false); });
        Button("Replay", end, v => sceneLoader.reloadScene());
        sceneLoader.EndMenu = end;
        sceneLoader.PauseMenu = pause;
        // The button gets its action only once its EndTimer script exists, because the action
        // calls that script.
        GameObject endTimerButton = Button("EndTimer", hud, null);
        EndTimer endTimer = endTimerButton.AddComponent<EndTimer>();
        endTimer.gamecontroller = game;
        buttons[endTimerButton] = v => endTimer.endGame();

        // Ore near the start.
        foreach ((string tag, float x, int health) in new[] { ("ore_rare", -4f, 3), ("ore_normal", -2f, 2), ("ore_normal", 0f, 2), ("ore_normal", 2f, 2), ("ore_rare", 4f, 3) })
        {
            GameObject ore = Make(tag == "ore_rare" ? "RareOre" : "Ore", null, x, -2, tag);
            ore.AddComponent<EntityHealth>().entityHealth = health;
            Box(ore, 0.8f, 0.8f);
        }
        // Adds two trigger boxes, 1 wide and 2 tall, at x = 8 and x = 12.
        foreach ((string name, float x) in new[] { ("BridgeLeft", 8f), ("BridgeRight", 12f) })
        {
            GameObject bridge = Make(name, null, x, 0);
            bridge.AddComponent<Bridge>();
            Box(bridge, 1, 2).isTrigger = true;
        }

        // The players and what they see.
        GameObject[] oldmen = { Make("Oldman1", null, -4, 4), Make("Oldman2", null, 0, 4), Make("Oldman3", null, 4, 4) };
        GameObject[] players = new GameObject[2];
        popups = new GameObject[2];
        popupTexts = new Text[2];
        healths = new Stat[2];
        GameObject[,] speech = new GameObject[3, 2];
        AudioSource[] sounds = { Sound("Attack"), Sound("Break"), Sound("Hurt"), Sound("Kill") };
        // Player 1 (id 0) starts at x = -2 and player 2 (id 1) at x = 2. n is the one-based number
        // used in object names.
        for (int id = 0; id < 2; id++)
        {
            int n = id + 1;
            float x = id == 0 ? -2 : 2;
            GameObject player = players[id] = Make("Player_" + n, null, x, 0, "Player");
            Rigidbody2D body = player.AddComponent<Rigidbody2D>();
            // Each physics step multiplies velocity by 1 / (1 + drag × step). At time scale 1 that
            // is 1 / (1 + 10 × 0.02), about 0.83 per frame.
            body.drag = 10;
            player.AddComponent<Animator>();
            player.AddComponent<SpriteRenderer>();
            Collider2D playerCollider = Box(player, 0.8f, 0.8f);
            // The body box and the pickaxe box share one object, and the physics step skips pairs
            // on one object, so a swing never hits its own player. The pickaxe starts disabled and
            // PickaxeSwing enables it while the animator's isAttacking is set. A disabled collider
            // drops out of the touching set, so each new swing reports its contacts again.
            Collider2D pickaxe = Box(player, 1.6f, 1.6f);
            pickaxe.isTrigger = true;
            pickaxe.enabled = false;

            GameObject healthBar = Make("Health_" + n, hud);
            healthBar.AddComponent<Image>();
            // One Stat per player goes to PlayerController, DamageController and PotionController,
            // so all three work on the same health.
            Stat health = healths[id] = healthBar.AddComponent<Stat>();
            GameObject popup = popups[id] = Panel("Popup_" + n, hud, false);
            Text popupText = popupTexts[id] = Label("PopupText_" + n, popup);

            PlayerController playerController = player.AddComponent<PlayerController>();
            playerController.SetField("health", health);
            playerController.tombstonePrefab = tombstone;
            playerController.spawnpoint = Make("SpawnPoint_" + n, null, x, 0);
            playerController.attackAudio = sounds[0];

            OreCounter oreCounter = player.AddComponent<OreCounter>();
            oreCounter.shardCountText = Label("Bag_" + n, hud);
            oreCounter.shardCountNormalText = Label("Ore_" + n, hud);
            oreCounter.shardCountRareText = Label("RareOre_" + n, hud);
            oreCounter.alertPopup = popup;
            oreCounter.alertPopupText = popupText;

            DamageController damage = player.AddComponent<DamageController>();
            damage.playerIndex = id;
            damage.SetField("health", health);
            damage.playerCollider = playerCollider;
            damage.pickaxe = pickaxe;
            damage.breakAnimation = GameObject.Prefab("BreakEffect");
            damage.ennemyHurtAnimation = GameObject.Prefab("HurtEffect");
            damage.destroyAudio = sounds[1];
            damage.hurtAudio = sounds[2];
            damage.killAudio = sounds[3];

            player.AddComponent<Mover>().playerId = id;
            player.AddComponent<Abilities>().playerId = id;
            player.AddComponent<InputController>().playerId = id;

            Interaction interaction = player.AddComponent<Interaction>();
            interaction.playerId = id;
            interaction.Oldman1 = oldmen[0];
            interaction.Oldman2 = oldmen[1];
            interaction.Oldman3 = oldmen[2];
            // speech[k, id] is the dialogue panel of old man k+1 for player id, for example
            // Speech2_1. All of them start hidden.
            for (int k = 0; k < 3; k++)
            {
                speech[k, id] = Panel($"Speech{k + 1}_{n}", hud, false);
            }
            interaction.SpeechOpenMenu_01 = speech[0, id];
            interaction.SpeechOpenMenu_02 = speech[1, id];
            interaction.SpeechOpenMenu_03 = speech[2, id];

            Hotbar hotbar = player.AddComponent<Hotbar>();
            hotbar.playerIndex = id;
            hotbar.alertPopup = popup;
            hotbar.alertPopupText = popupText;
            hotbar.healAnimation = GameObject.Prefab("HealEffect");
            hotbar.speedAnimation = GameObject.Prefab("SpeedEffect");
            hotbar.strengthAnimation = GameObject.Prefab("StrengthEffect");
            hotbar.healthSprite = Make("HealCooldown_" + n, hud).AddComponent<Image>();
            hotbar.speedSprite = Make("SpeedCooldown_" + n, hud).AddComponent<Image>();
            hotbar.strengthSprite = Make("StrengthCooldown_" + n, hud).AddComponent<Image>();
            hotbar.dashSprite = Make("DashCooldown_" + n, hud).AddComponent<Image>();

            PlayerInventory inventory = player.AddComponent<PlayerInventory>();
            inventory.shortcutHeal = Panel("HealShortcut_" + n, hud, true);
            inventory.shortcutSpeed = Panel("SpeedShortcut_" + n, hud, true);
            inventory.shortcutStrength = Panel("StrengthShortcut_" + n, hud, true);
            inventory.shortcutDashS = Panel("DashShortcut_" + n, hud, true);

            player.AddComponent<MoneyController>().moneyCountText = Label("Money_" + n, hud);
            player.AddComponent<PickaxeSwing>().pickaxe = pickaxe;
            potions.SetField("health_" + n, health);
            score.SetField("score_text_" + n, Label("Score_" + n, hud));

            // Make puts the camera at z = 0, and it is then moved back to z = -10.
            GameObject camera = Make("Camera_" + n, null, x, 0);
            camera.transform.position = new Vector3(x, 0, -10);
            camera.AddComponent<Camera>();
            camera.AddComponent<CameraController>().target = player.transform;
        }
        potions.player1 = players[0];
        potions.player2 = players[1];
        GameObject minimap = Make("Minimap");
        minimap.AddComponent<Camera>();
        MinimapZoom zoom = minimap.AddComponent<MinimapZoom>();
        zoom.targets = new List<Transform> { players[0].transform, players[1].transform };
        zoom.offset = new Vector3(0, 0, -10);

        for (int k = 0; k < 3; k++)
        {
            ShowInReach reach = oldmen[k].AddComponent<ShowInReach>();
            reach.player_1 = players[0];
            reach.player_2 = players[1];
            // The bubbles are children of each old man, so their paths read Oldman1/Bubble1_1 and
            // so on. They start shown.
            reach.buble_1 = Panel($"Bubble{k + 1}_1", oldmen[k], true);
            reach.buble_2 = Panel($"Bubble{k + 1}_2", oldmen[k], true);
        }

        // The shops: each player's panel at each shopkeeper.
        GameObject inventoryManager = Make("InventoryManager");
        InventoryController inventoryController = inventoryManager.AddComponent<InventoryController>();
        // Each shopkeeper controller carries its sell script on the same object, and all three get
        // both players.
        O1Controller o1 = Make("Oldman1Controller").AddComponent<O1Controller>();
        SellShards_1 sell1 = o1.gameObject.AddComponent<SellShards_1>();
        O2Controller o2 = Make("Oldman2Controller").AddComponent<O2Controller>();
        SellShards_2 sell2 = o2.gameObject.AddComponent<SellShards_2>();
        O3Controller o3 = Make("Oldman3Controller").AddComponent<O3Controller>();
        SellShards sell3 = o3.gameObject.AddComponent<SellShards>();
        o1.player1 = o2.player1 = o3.player1 = players[0];
        o1.player2 = o2.player2 = o3.player2 = players[1];
        foreach (Component sell in new Component[] { sell1, sell2, sell3 })
        {
            sell.SetField("alertPopup1", popups[0]);
            sell.SetField("alertPopupText1", popupTexts[0]);
            sell.SetField("alertPopup2", popups[1]);
            sell.SetField("alertPopupText2", popupTexts[1]);
        }
        for (int id = 0; id < 2; id++)
        {
            int n = id + 1;
            // A for loop's variable is one variable shared by all iterations. The lambdas below
            // therefore capture this per-iteration copy; capturing id would make every sell click
            // pass 2, the value id holds after the loop.
            int player = id;

            GameObject shop1 = Panel("Shop1_" + n, hud, true);
            // The first shop's sell button runs a SellButton_1 script bound to the player. The
            // other two shops call their sell script's Sell directly with the player index.
            GameObject sellButton1 = Button("Sell1Button_" + n, shop1, null);
            SellButton_1 sellButton = sellButton1.AddComponent<SellButton_1>();
            sellButton.playerId = id;
            buttons[sellButton1] = v => sellButton.Action();
            o1.SetField("Oldman1Inventory_" + n, shop1);
            o1.SetField("sellButton_" + n, sellButton1);
            // Buy hands each buy script the player's popup and this shop's sell button. The second
            // backpack button of each shop starts hidden.
            o1.SetField("Backpack1Button_" + n, Buy<BuyButton_1>("Backpack1Button_" + n, shop1, id, sellButton1, b => b.Backpack1()));
            o1.SetField("Backpack2Button_" + n, Buy<BuyButton_1>("Backpack2Button_" + n, shop1, id, sellButton1, b => b.Backpack2(), false));
            o1.SetField("DashButton_" + n, Buy<BuyButton_1>("DashButton_" + n, shop1, id, sellButton1, b => b.DashBuy()));
            Buy<BuyButton_1>("HealPotionButton_" + n, shop1, id, sellButton1, b => b.healPotion());

            GameObject shop2 = Panel("Shop2_" + n, hud, true);
            GameObject sellButton2 = Button("Sell2Button_" + n, shop2, v => sell2.Sell(player));
            o2.SetField("Oldman2Inventory_" + n, shop2);
            o2.SetField("sellButton_" + n, sellButton2);
            o2.SetField("Backpack3Button_" + n, Buy<BuyButton_2>("Backpack3Button_" + n, shop2, id, sellButton2, b => b.Backpack3()));
            o2.SetField("Backpack4Button_" + n, Buy<BuyButton_2>("Backpack4Button_" + n, shop2, id, sellButton2, b => b.Backpack4(), false));
            Buy<BuyButton_2>("SpeedPotionButton_" + n, shop2, id, sellButton2, b => b.speedPotion());

            GameObject shop3 = Panel("Shop3_" + n, hud, true);
            GameObject sellButton3 = Button("Sell3Button_" + n, shop3, v => sell3.Sell(player));
            o3.SetField("Oldman3Inventory_" + n, shop3);
            o3.SetField("sellButton_" + n, sellButton3);
            o3.SetField("Backpack5Button_" + n, Buy<BuyButton_3>("Backpack5Button_" + n, shop3, id, sellButton3, b => b.Backpack5()));
            o3.SetField("Backpack6Button_" + n, Buy<BuyButton_3>("Backpack6Button_" + n, shop3, id, sellButton3, b => b.Backpack6(), false));
            Buy<BuyButton_3>("StrengthPotionButton_" + n, shop3, id, sellButton3, b => b.strengthPotion());

            // The inventory panel: pick the active potion and ability.
            GameObject inventory = Panel("Inventory_" + n, hud, true);
            inventoryController.SetField("playerInventory_" + n, inventory);
            foreach (string potion in new[] { "HealPotion", "SpeedPotion", "StrengthPotion" })
            {
                // Buy returns the button object, so the script is fetched back to give it a Badge
                // label as a child.
                PotionButton potionButton = Buy<PotionButton>(potion, inventory, id, null, b => b.activatePotion()).GetComponent<PotionButton>();
                potionButton.badgeText = Label("Badge", potionButton.gameObject);
            }
            Buy<AbilityButton>("DashButton", inventory, id, null, b => b.activateAbility());
        }
    }

    private static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, string tag = "Untagged")
    {
        // The tag defaults to "Untagged", which Show treats as no tag.
        GameObject made = new GameObject(name) { tag = tag };
        made.transform.parent = parent?.transform;
        made.transform.position = new Vector3(x, y, 0);
        return made;
    }

    private static GameObject Prefab(string name, string tag, float size)
    {
        GameObject prefab = GameObject.Prefab(name);
        prefab.tag = tag;
        Box(prefab, size, size);
        return prefab;
    }

    private static Collider2D Box(GameObject owner, float width, float height)
    {
        BoxCollider2D box = owner.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        return box;
    }

    private static AudioSource Sound(string name)
    {
        return Make(name).AddComponent<AudioSource>();
    }

    private static Text Label(string name, GameObject parent)
    {
        return Make(name, parent).AddComponent<Text>();
    }

    private GameObject Panel(string name, GameObject parent, bool active)
    {
        GameObject panel = Make(name, parent);
        panel.SetActive(active);
        panels.Add(panel);
        return panel;
    }

    private GameObject Button(string name, GameObject parent, Action<float> onClick, bool active = true)
    {
        GameObject button = Make(name, parent);
        button.SetActive(active);
        // onClick may be null for callers that store the action after adding the button's script.
        // A later assignment to the same key replaces it.
        buttons[button] = onClick;
        return button;
    }

    /// <summary>A button whose script buys (or picks) for one player and tells it in its popup.</summary>
    private GameObject Buy<T>(string name, GameObject panel, int id, GameObject sellButton, Action<T> onClick, bool active = true) where T : MonoBehaviour, new()
    {
        // Buy reads popups[id] and popupTexts[id], so it works only after the player loop has
        // filled them. The script gets playerId, popup, text and any given sell button through
        // SetField, and the button's action calls onClick with that script, ignoring the click
        // value.
        GameObject button = Button(name, panel, null, active);
        T script = button.AddComponent<T>();
        script.SetField("playerId", id);
        script.SetField("alertPopup", popups[id]);
        script.SetField("alertPopupText", popupTexts[id]);
        if (sellButton != null)
        {
            script.SetField("sellButton", sellButton);
        }
        buttons[button] = v => onClick(script);
        return button;
    }
}
