/*
 * Exercises the game's rules through GameTest's helpers: each test starts a match with Play,
 * drives it with key presses, walks, clicks and timed runs, and then checks shown texts,
 * visibility and component fields. Tests reach components directly with Get to set up money,
 * inventory or unlock flags, or to call a controller method, so that a rule can be reached without
 * playing up to it. Popups, potions and dashes are timed, so the run counts between steps decide
 * what each assertion sees.
 */
using UnityEngine;
using Xunit;

/// <summary>The rules the jobs rest on, grouped by script.</summary>
public class OreAndScoreTests : GameTest
{
    [Fact]
    public void GiveShard_LimitsEachOreTypeAloneAndShowsThePopupForTwoSeconds()
    {
        Play();
        Key("K", 6);
        OreCounter ore = Get<OreCounter>("Player_1");

        ore.giveShard("normal", 1);
        ore.giveShard("rare", 1);
        Do("run 1");

        // Six K presses leave normal ore at 6, so the extra normal shard is refused while the rare
        // shard still counts, which shows that each ore type is capped on its own.
        Assert.Equal(("6", "1", "40/32"), (Text("Ore_1"), Text("RareOre_1"), Text("Bag_1")));
        Assert.StartsWith("Maximum atteint !", Text("PopupText_1"));
        // Together with the earlier run of 1, this keeps the popup up for 99 runs, and the single
        // further run hides it.
        Do("run 98");
        Assert.True(Shown("Popup_1"));
        Do("run 1");
        Assert.False(Shown("Popup_1"));
    }

    [Fact]
    public void UpdateScore_AddsNamedAwardsAndNumbersPerPlayer()
    {
        Play();
        ScoreController score = Get<ScoreController>("GameController");

        // Player index 0 gets oreRare plus a plain number, so 135 minus 35 leaves 100 for oreRare.
        // Index 1 sums three named awards to 570. The award for index 2 must change neither shown
        // score.
        score.updateScore(0, "oreRare");
        score.updateScore(0, "35");
        score.updateScore(1, "oreNormal");
        score.updateScore(1, "meleeKill");
        score.updateScore(1, "bossKill");
        score.updateScore(2, "bossKill");
        Do("run 1");

        Assert.Equal(("135", "570"), (Text("Score_1"), Text("Score_2")));
    }

    [Fact]
    public void Stat_StaysWithinZeroAndItsMaximum()
    {
        Play();
        Key("I");
        Assert.Equal(3, Get<PlayerController>("Player_1").currentHealth);
        Key("O");
        Assert.Equal(2 / 3f, Get<UnityEngine.UI.Image>("Health_1").fillAmount, 3);

        Get<PotionController>("GameController").healPotion(0);
        Do("run 1");

        Assert.Equal(1, Get<UnityEngine.UI.Image>("Health_1").fillAmount);
    }
}

public class ShopTests : GameTest
{
    [Fact]
    public void Purchase_WithTooLittleChangesNothingAndTellsForTwoSeconds()
    {
        Play();
        Key("K", 2);
        Key("L", 2);
        OpenShop(2);
        Get<MoneyController>("Player_1").money = 99;

        // Money is set to 99 so that the potion below is too dear. Both backpack clicks fail, so
        // the ore counts stay at the two presses each and Backpack3Button stays shown.
        Do("click Backpack4Button_1", "click Backpack3Button_1", "run 1");
        Assert.Equal(("2", "2", "30/32"), (Text("Ore_1"), Text("RareOre_1"), Text("Bag_1")));
        Assert.Equal("Vous n'avez pas assez de minerais !", Text("PopupText_1"));
        Assert.True(Shown("Backpack3Button_1"));

        Do("click SpeedPotionButton_1", "run 1");
        Assert.Equal(("99 $", 0), (Text("Money_1"), Get<PlayerInventory>("Player_1").speedPotionAmount));
        Assert.Equal("Vous n'avez pas assez d'argent !", Text("PopupText_1"));

        Do("run 100");
        Assert.False(Shown("Popup_1"));
    }

    [Fact]
    public void SetupButtons_ChainsTheBackpacksOfEachPlayer()
    {
        Play();
        Key("K", 11);
        Key("L", 11);
        // These two walks bring player 2 within reach of the third shop, which Interact then
        // opens.
        Walk(2, 1, 0, 25);
        Walk(2, 0, 1, 40);
        Do("press 2 Interact", "run 1", "click Backpack5Button_2");

        Assert.True(Shown("Backpack6Button_2"));
        Assert.False(Shown("Backpack5Button_2"));
        Do("click Backpack6Button_2", "run 1");

        Assert.False(Shown("Backpack5Button_2") || Shown("Backpack6Button_2"));
        Assert.Equal("0/42", Text("Bag_2"));
        // Player 2's purchases must not touch player 1's backpack flag.
        Assert.False(Get<O3Controller>("Oldman3Controller").backpack_level5_1);
    }

    [Fact]
    public void Shop_ClosesWhenItsOwnPlayerWalksOff()
    {
        Play();
        Walk(2, 1, 0, 25);
        Walk(2, 0, 1, 40);
        Do("press 2 Interact", "run 1");
        OpenShop(1);
        Assert.True(Shown("Shop1_1") && Shown("Shop3_2"));

        // Only player 2 moves away, so only player 2's shop closes and player 1's shop stays open.
        Walk(2, 1, 0, 10);

        Assert.True(Shown("Shop1_1"));
        Assert.False(Shown("Shop3_2"));
    }

    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(3)]
    public void Shop_ClosesWhenItsPlayerWalksOffLeftOrDown(int shop)
    {
        Play();
        OpenShop(shop);
        Walk(1, -1, 0, 10);
        Assert.False(Shown($"Shop{shop}_1"));

        // The player walks back so that Interact can reopen the shop before it is tested going
        // down.
        Walk(1, 1, 0, 10);
        Do("press 1 Interact", "run 1");
        Assert.True(Shown($"Shop{shop}_1"));
        Walk(1, 0, -1, 10);

        Assert.False(Shown($"Shop{shop}_1"));
    }

    [Fact]
    public void Sell_WithNothingCarriedTellsAtEachShopkeeper()
    {
        Play();
        Walk(2, 1, 0, 25);
        Walk(2, 0, 1, 40);
        Do("press 2 Interact", "run 1", "click Sell3Button_2", "run 1");

        Assert.Equal(("Vous n'avez rien à vendre !", "0 $"), (Text("PopupText_2"), Text("Money_2")));
    }
}

public class MatchTests : GameTest
{
    [Fact]
    public void PauseGame_LeftFromTheOptionsClosesThemAndTheOptionsOpenAgain()
    {
        Play();
        // Player 1 pauses and opens the options, and player 2's pause then resumes the match,
        // which restores the time scale and closes both menus.
        Do("press 1 Pause", "run 1", "click Options", "press 2 Pause", "run 1");

        Assert.Equal(1, Time.timeScale);
        Assert.False(Shown("Volume") || Shown("Pause"));

        Do("press 1 Pause", "run 1", "click Options", "click Back");

        Assert.True(Shown("Resume"));
    }

    [Fact]
    public void EndGame_NamesADrawAndEndsTheMatchOnce()
    {
        Play();
        Do("click EndTimer", "run 1");
        Assert.Equal("Egalité", Text("Winner"));

        // A second EndTimer after a score change must keep the first result, so the match ends
        // only once.
        Get<ScoreController>("GameController").updateScore(0, "10");
        Do("click EndTimer", "run 1000");

        Assert.Equal("Egalité", Text("Winner"));
    }

    [Fact]
    public void EndGame_AfterReplayNamesPlayerOne()
    {
        Play();
        // Replay starts a new match in which the end can be reached again, this time with player 1
        // ahead by 10.
        Do("click EndTimer", "run 1", "click Replay", "run 1");
        Get<ScoreController>("GameController").updateScore(0, "10");

        Do("click EndTimer", "run 1");

        Assert.Equal("Player_1", Text("Winner"));
    }
}

public class PotionAndDashTests : GameTest
{
    [Fact]
    public void Strength_StacksAndTheFirstToEndResetsSpeed_DoesNotStack()
    {
        Play();
        PotionController potions = Get<PotionController>("GameController");
        // Two strength potions stack to a damage of 5, while two speed potions still give a
        // multiplier of only 1.5. Once 250 runs have passed, both multipliers are back at 1.
        potions.strengthPotion(0);
        potions.strengthPotion(0);
        potions.speedPotion(1);
        potions.speedPotion(1);
        Do("run 1");

        Assert.Equal(5, Get<DamageController>("Player_1").playerDamage);
        Assert.Equal(1.5f, Get<Mover>("Player_2").boostMultiplier);
        Do("run 250");
        Assert.Equal(1, Get<DamageController>("Player_1").damageMultiplier);
        Assert.Equal(1, Get<Mover>("Player_2").boostMultiplier);
    }

    [Fact]
    public void UsePotion_TellsNoneSelectedWaitsOutTheCooldownAndTellsNoneLeft()
    {
        Play();
        Do("press 1 Potion", "run 1");
        Assert.Equal("Aucune potion sélectionnée", Text("PopupText_1"));
        PlayerInventory inventory = Get<PlayerInventory>("Player_1");
        inventory.healPotionAmount = 1;
        inventory.activePotion = "heal";
        // These 100 runs let the first popup close before the potion is used.
        Do("run 100");

        // The second press falls inside the cooldown, so it neither uses a potion nor shows a
        // popup. After 500 runs a press with no potions left shows the out-of-potion text.
        Do("press 1 Potion", "run 1", "press 1 Potion", "run 1");
        Assert.Equal(0, inventory.healPotionAmount);
        Assert.False(Shown("Popup_1"));
        Do("run 500", "press 1 Potion", "run 1");

        Assert.Equal("Vous n'avez plus assez de potion", Text("PopupText_1"));
    }

    [Fact]
    public void Dash_GoesTheStickWayInvulnerableAndHurtsEnemiesOnContact()
    {
        Play();
        Get<O1Controller>("Oldman1Controller").dashUnlocked_1 = true;
        Get<PlayerInventory>("Player_1").activeAbility = "dash";
        Walk(1, 0.2f, -1, 66);
        EnnemyController enemy = Object.FindObjectOfType<EnnemyController>();
        // The test waits until the enemy comes within 3 units of player 1 so that the dash below
        // can meet it.
        RunUntil(() => Vector3.Distance(enemy.transform.position, At("Player_1")) < 3);

        Do("move 1 0 -1", "press 1 Ability", "run 20", "move 1 0 0");

        // The dash leaves the enemy at 1 health and the player unhurt at 3, and carries the player
        // below a y of -10. After 20 more runs the player can be hit again.
        Assert.Equal(1, enemy.GetComponent<EntityHealth>().entityHealth);
        Assert.Equal(3, Get<PlayerController>("Player_1").currentHealth);
        Assert.True(At("Player_1").y < -10);
        Do("run 20");
        Assert.True(Get<DamageController>("Player_1").vulnerable);
    }
}
