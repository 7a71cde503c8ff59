/*
 * Plays the game from the menu through the host in every test, then drives player 1 or 2 with
 * stick moves, button presses, test keys and clicks, and checks positions, component fields and UI
 * texts. A walking player covers 0.08 units a frame, so a walk of n frames moves 0.08·n units from
 * player 1's start at x = -2 (player 2 stands at 2). KillEnemy, Kill and Drink are sequences
 * shared by several tests.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>One test a job of the game, played from the start.</summary>
public class JobTests : GameTest
{
    [Fact]
    public void Menu_PlayLoadsTheGameWithTheClickSound()
    {
        // The scene load waits for the end of the frame, so the one frame run after the click is
        // enough for the Game scene to hold both players.
        string printed = Do("click Play", "run 1");

        Assert.Contains("♪ Click", printed);
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
        Assert.True(Shown("Player_1") && Shown("Player_2"));
    }

    [Fact]
    public void Volume_SliderSetsTheMusicLevelInDecibels()
    {
        Play();
        // The expected -20 is 20·log10(0.1), the slider value of 0.1 in decibels.
        Do("press 2 Pause", "run 1", "click Options", "click Volume 0.1");

        Assert.True(Get<SetVolume>("Options").mixer.GetFloat("MusicVol", out float level));
        Assert.Equal(-20, level, 3);
    }

    [Fact]
    public void Move_StickWalksThePlayerAndDrivesTheWalkAnimation()
    {
        Play();
        // 25 frames at full stick take player 1 from -2 to 0: 2 units in 25 frames is 0.08 a
        // frame, the rate that WalkTo assumes.
        Do("move 1 1 0", "run 25");

        Assert.Equal(0, At("Player_1").x, 2);
        Assert.Equal(1, Get<Animator>("Player_1").GetFloat("Speed"));
        Assert.Equal(1, Get<Animator>("Player_1").GetFloat("lastMoveX"));
        Assert.Equal(2, At("Player_2").x);

        // The stick is released before drinking, so the Drink frames do not move the player.
        Get<PlayerInventory>("Player_1").speedPotionAmount = 1;
        Do("move 1 0 0");
        Drink("SpeedPotion");
        // The same 25 frames now go from 0 to 3, or 0.12 a frame, one and a half times the plain
        // rate.
        Do("move 1 1 0", "run 25");

        Assert.Equal(3, At("Player_1").x, 2);
    }

    [Fact]
    public void Cameras_FollowTheirPlayerAndTheMinimapFramesBoth()
    {
        Play();
        // 100 frames west take player 1 from -2 to -10; the 50 extra frames let the cameras
        // settle.
        Walk(1, -1, 0, 100);
        Do("run 50");

        Assert.Equal(-10, At("Camera_1").x, 2);
        Assert.Equal(-10, At("Camera_1").z);
        Assert.Equal(2, At("Camera_2").x, 2);
        // The minimap sits midway between the players, (-10 + 2) / 2 = -4, and its field of view
        // grows with their 12-unit gap: 10 + 30·12/50 ≈ 17.2.
        Assert.Equal(-4, At("Minimap").x, 1);
        Assert.Equal(10 + 30 * 12 / 50f, Get<Camera>("Minimap").fieldOfView, 1);
    }

    [Fact]
    public void Mine_TwoHitsBreakTheOreIntoTheBagAndScore()
    {
        Play();
        Walk(1, 0, -1, 12);
        Attack();
        Assert.Equal(1, GameObject.FindGameObjectsWithTag("ore_normal").Count(o => o.GetComponent<EntityHealth>().entityHealth == 1));

        // The second hit breaks the ore: 2 ore_normal objects are left, and player 1 shows 1 ore,
        // a bag at 5 of 32 and 50 points.
        Attack();

        Assert.Equal(2, GameObject.FindGameObjectsWithTag("ore_normal").Length);
        Assert.Equal("1", Text("Ore_1"));
        Assert.Equal("5/32", Text("Bag_1"));
        Assert.Equal("50", Text("Score_1"));
    }

    [Fact]
    public void Enemy_ChasesHurtsAndDiesToThePickaxeWithLootAndScore()
    {
        KillEnemy();

        Assert.True(Get<PlayerController>("Player_1").currentHealth < 3);
        Assert.Null(Object.FindObjectOfType<EnnemyController>());
        Assert.Single(GameObject.FindGameObjectsWithTag("Heal"));
        Assert.Equal("20", Text("Score_1"));

        Key("I", 2);
        // A second enemy is made from the spawn point's prefab 2 units below player 1, with loot
        // set to heal 2, so the two loots give 1 and 2.
        EnnemyController spawned = Object.Instantiate(Get<RandomSpawning>("EnemySpawnPoint").Enemy, At("Player_1") + new Vector3(0, -2, 0), Quaternion.identity).GetComponent<EnnemyController>();
        spawned.lootRegenAmount = 2;
        Kill(spawned);
        Assert.Equal(new[] { 1f, 2f }, GameObject.FindGameObjectsWithTag("Heal").Select(loot => loot.GetComponent<HealLoot>().regenValue).OrderBy(regen => regen));
    }

    [Fact]
    public void HealLoot_PickedUpHeals()
    {
        KillEnemy();
        float health = Get<PlayerController>("Player_1").currentHealth;
        // Stepping onto the loot removes it and raises health by exactly its regenValue of 1.
        WalkTo(1, GameObject.FindGameObjectsWithTag("Heal")[0].transform.position);

        Assert.Empty(GameObject.FindGameObjectsWithTag("Heal"));
        Assert.Equal(health + 1, Get<PlayerController>("Player_1").currentHealth);
    }

    /// <summary>Player 1 walks south until the enemy comes, takes its hit, knocks it back, and kills it.</summary>
    private void KillEnemy()
    {
        Play();
        // 70 frames of a mostly southern walk lead towards the enemy; the wait then lasts until
        // its first hit takes player 1 below 3 health.
        Walk(1, 0.2f, -1, 70);
        RunUntil(() => Get<PlayerController>("Player_1").currentHealth < 3);
        Kill(Object.FindObjectOfType<EnnemyController>());
    }

    /// <summary>Waits for the enemy to come, knocks it back with the first hit, and kills it with the second.</summary>
    private void Kill(EnnemyController enemy)
    {
        // The first hit must leave the enemy 1 health and push it away, so the test waits for it
        // to come back within 1.2 units before the second hit.
        RunUntil(() => Vector3.Distance(enemy.transform.position, At("Player_1")) < 1.2f);
        float before = Vector3.Distance(enemy.transform.position, At("Player_1"));
        Attack();
        Assert.Equal(1, enemy.GetComponent<EntityHealth>().entityHealth);
        Assert.True(Vector3.Distance(enemy.transform.position, At("Player_1")) > before);
        RunUntil(() => Vector3.Distance(enemy.transform.position, At("Player_1")) < 1.2f);
        Attack();
    }

    [Fact]
    public void Boss_ChasesGoesHomeAndDiesToThePickaxeWithItsLootAndScore()
    {
        Play();
        // 225 frames east, 18 units, take player 1 from -2 to 16, near the boss.
        Walk(1, 1, 0, 225);
        BossController boss = Object.FindObjectOfType<BossController>();
        RunUntil(() => Vector3.Distance(boss.transform.position, At("Player_1")) < 1.2f);
        Walk(1, -1, 0, 100);
        // The boss must return exactly to homePos, because Vector3 == here compares without
        // tolerance.
        RunUntil(() => boss.transform.position == boss.homePos);
        Walk(1, 1, 0, 100);
        RunUntil(() => Vector3.Distance(boss.transform.position, At("Player_1")) < 1.2f);
        for (int i = 0; i < 10 && Object.FindObjectOfType<BossController>() != null; i++)
        {
            Attack();
            Key("I");
        }

        Assert.Null(Object.FindObjectOfType<BossController>());
        Assert.Equal(3, GameObject.FindGameObjectsWithTag("Heal").Single().GetComponent<HealLoot>().regenValue);
        Assert.Equal("500", Text("Score_1"));
    }

    [Fact]
    public void Death_LeavesATombstoneWithTheOreAndRespawnsFull()
    {
        Play();
        Key("K");
        Key("L");
        Walk(1, 0, 1, 20);
        // K and L give one normal and one rare ore; 20 frames north take player 1 1.6 units off
        // its start, and three O presses follow.
        Key("O", 3);
        Do("run 1");

        Tombstone tombstone = Object.FindObjectOfType<Tombstone>();
        Assert.Equal((1, 1), (tombstone.oreNormal, tombstone.oreRare));
        // Player 1 is back at its start (-2, 0, 0) with 3 health and no ore, while the tombstone
        // holds both ores.
        Assert.Equal(new Vector3(-2, 0, 0), At("Player_1"));
        Assert.Equal(3, Get<PlayerController>("Player_1").currentHealth);
        Assert.Equal("0", Text("Ore_1"));

        // The same 20 frames north lead back to the tombstone, which gives both ores back and
        // disappears.
        Walk(1, 0, 1, 20);

        Assert.Null(Object.FindObjectOfType<Tombstone>());
        Assert.Equal(("1", "1"), (Text("Ore_1"), Text("RareOre_1")));
    }

    [Fact]
    public void TestKeys_ChangeHealthAndOre()
    {
        Play();
        Key("O");
        Assert.Equal(2, Get<PlayerController>("Player_2").currentHealth);
        Key("I");
        Key("K");
        Key("L");

        Assert.Equal(3, Get<PlayerController>("Player_2").currentHealth);
        Assert.Equal(("1", "1"), (Text("Ore_1"), Text("RareOre_1")));
    }

    [Fact]
    public void Shopkeeper_InteractOpensThatShopAndWalkingOffClosesIt()
    {
        Play();
        Walk(1, -1, 0, 25);
        // 2 units west, then 1.2 north, are near enough for shopkeeper 1's bubble but too far for
        // its speech; 3.2 north in all is the spot where Interact opens the shop.
        Walk(1, 0, 1, 15);
        Assert.True(Shown("Bubble1_1"));
        Assert.False(Shown("Speech1_1"));

        Walk(1, 0, 1, 25);
        Do("press 1 Interact", "run 1");

        Assert.True(Shown("Speech1_1") && Shown("Shop1_1"));
        Assert.True(Shown("Backpack1Button_1") && Shown("DashButton_1") && Shown("HealPotionButton_1") && Shown("Sell1Button_1"));
        Assert.False(Shown("Backpack2Button_1") || Shown("Shop2_1") || Shown("Shop1_2"));

        // Ten frames east, 0.8 units, are enough to close the shop.
        Walk(1, 1, 0, 10);

        Assert.False(Shown("Shop1_1"));
    }

    [Fact]
    public void Buy_BackpackWithOreAndPotionWithMoney()
    {
        Play();
        Key("K");
        Key("L");
        OpenShop(1);
        // The first backpack raises the bag from 32 to 37 places and hides its button; the second
        // is then refused for lack of ore.
        Do("click Backpack1Button_1", "run 1");

        Assert.Equal("0/37", Text("Bag_1"));
        Assert.False(Shown("Backpack1Button_1"));
        Do("click Backpack2Button_1", "run 1");
        Assert.Equal("Vous n'avez pas assez de minerais !", Text("PopupText_1"));

        // The 100 money buys one heal potion and leaves 0 $.
        Get<MoneyController>("Player_1").money = 100;
        Do("click HealPotionButton_1", "run 1");

        Assert.Equal(1, Get<PlayerInventory>("Player_1").healPotionAmount);
        Assert.Equal("0 $", Text("Money_1"));
    }

    [Fact]
    public void Sell_AllOreForMoneyAndScore()
    {
        Play();
        Key("K", 2);
        Key("L");
        OpenShop(1);
        // Selling two normal and one rare ore gives 40 $ and 400 points and empties the bag; a
        // second sale finds nothing.
        Do("click Sell1Button_1", "run 1");

        Assert.Equal(("40 $", "400", "0/32"), (Text("Money_1"), Text("Score_1"), Text("Bag_1")));

        Do("click Sell1Button_1", "run 1");

        Assert.Equal("Vous n'avez rien à vendre !", Text("PopupText_1"));
    }

    [Fact]
    public void Inventory_OpensAndClosesPerPlayer()
    {
        Play();
        Do("press 1 Inventory", "run 1");
        Assert.True(Shown("Inventory_1"));
        Assert.False(Shown("Inventory_2"));

        // Both presses in one frame toggle each player's own inventory: player 2's opens as player
        // 1's closes.
        Do("press 2 Inventory", "press 1 Inventory", "run 1");

        Assert.False(Shown("Inventory_1"));
        Assert.True(Shown("Inventory_2"));
    }

    [Fact]
    public void Pick_ThePotionAndAbilityWithBadgeAndShortcut()
    {
        Play();
        Get<PlayerInventory>("Player_1").healPotionAmount = 2;
        // The count of 2 shows on the badge, and only player 1's heal shortcut appears.
        Do("press 1 Inventory", "run 2", "click Inventory_1/HealPotion", "run 1");

        Assert.Equal("2", GameObject.Find("Badge").GetComponent<UnityEngine.UI.Text>().text);
        Assert.True(Shown("HealShortcut_1"));
        Assert.False(Shown("SpeedShortcut_1") || Shown("HealShortcut_2"));

        Do("click Inventory_1/DashButton", "run 1");
        Assert.Equal("Capacité pas débloquée !", Text("PopupText_1"));

        Get<O1Controller>("Oldman1Controller").dashUnlocked_1 = true;
        Do("click Inventory_1/DashButton", "run 1");

        Assert.True(Shown("DashShortcut_1"));
    }

    [Fact]
    public void Potion_HealsWithCooldownBarsAndParticles()
    {
        Play();
        Get<PlayerInventory>("Player_1").healPotionAmount = 1;
        Key("O", 2);
        // After the two O presses, the drink must leave player 1 at 3 health, spawn a HealEffect
        // copy and empty SpeedCooldown_1, which is full again within 500 frames.
        Drink("HealPotion");

        Assert.Equal(3, Get<PlayerController>("Player_1").currentHealth);
        Assert.True(Shown("HealEffect(Clone)"));
        Assert.True(Get<UnityEngine.UI.Image>("SpeedCooldown_1").fillAmount < 0.01f);

        Do("run 500");

        Assert.Equal(1, Get<UnityEngine.UI.Image>("SpeedCooldown_1").fillAmount);
    }

    [Fact]
    public void Dash_IntoTheBridgeCrossesItInvulnerable()
    {
        Play();
        Key("K", 3);
        Key("L", 3);
        OpenShop(1);
        Do("click DashButton_1");
        Walk(1, 0, -1, 40);
        // From shop 1 at (-4, 3.2), 40 frames south and 112 east bring player 1 to about (4.96, 0)
        // before the dash east.
        Walk(1, 1, 0, 112);
        Do("press 1 Inventory", "run 2", "click Inventory_1/DashButton", "press 1 Inventory", "move 1 1 0", "press 1 Ability", "run 2", "move 1 0 0");

        Assert.False(Get<DamageController>("Player_1").vulnerable);

        Do("run 50");

        Assert.True(Get<DamageController>("Player_1").vulnerable);
        // Two frames into the dash, player 1 cannot be hurt; 50 frames later it can again and
        // stands between x = 14 and 16.
        Assert.InRange(At("Player_1").x, 14, 16);
    }

    [Fact]
    public void Pause_OptionsAndResume()
    {
        Play();
        Do("press 1 Pause", "run 1", "move 1 1 0", "run 10");

        Assert.Equal(0, Time.timeScale);
        // With time scale 0, the 10 frames with the stick held east leave player 1 at -2; after
        // Resume, the stick that is still held moves it.
        Assert.Equal(-2, At("Player_1").x);
        Do("click Options");
        Assert.True(Shown("Volume") && !Shown("Pause"));
        Do("click Back");
        Assert.True(Shown("Pause") && !Shown("Volume"));

        Do("click Resume", "run 10");

        Assert.Equal(1, Time.timeScale);
        Assert.False(Shown("Pause"));
        Assert.True(At("Player_1").x > -2);
    }

    [Fact]
    public void Timer_EndsTheMatchNamingTheHigherScore()
    {
        Play();
        Walk(2, 0, -1, 12);
        Attack(2);
        Attack(2);
        // Player 2's mined ore gives it the higher score; the end screen must still be hidden
        // after these 14900 frames but must show within 200 more.
        Do("run 14900");
        Assert.False(Shown("End"));

        RunUntil(() => Shown("End"), 200);

        Assert.Equal("Player_2", Text("Winner"));
    }

    [Fact]
    public void Scenes_RestartReplayAndQuit()
    {
        Play();
        GameObject first = GameObject.Find("Player_1");
        Do("press 1 Pause", "run 1", "click Restart", "run 1");

        // Restart reloads the scene, so Player_1 is a new object, and time runs again at scale 1
        // after the pause.
        Assert.NotSame(first, GameObject.Find("Player_1"));
        Assert.Equal(1, Time.timeScale);
        Do("click EndTimer", "run 1", "click Replay", "run 1");
        Assert.False(Shown("End"));

        Do("press 1 Pause", "run 1", "click Quit");

        Assert.True(host.Done);
    }

    private void Drink(string potion)
    {
        // Two frames let the inventory open before the click, and the Potion press gets two frames
        // to act.
        Do("press 1 Inventory", "run 2", $"click Inventory_1/{potion}", "press 1 Inventory", "press 1 Potion", "run 2");
    }
}
