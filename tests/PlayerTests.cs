/*
 * Plays PlayerController in the game scenes: start-up stats and settings, upgrades, equipping,
 * wearing and repairing swords, the shop, pause, graphics and vibration, specials and rare swords.
 * Each test seeds PlayerPrefs before Load and calls the controller's public methods. It then
 * checks prefs, active objects, UI values and character components, stepping frames with RunFrame
 * or Wait to catch delayed effects.
 */
using System.Linq;
using AdvancedUtilities.Cameras;
using Invector.CharacterController;
using UnityEngine;
using UnityEngine.PostProcessing;
using Xunit;

public class PlayerTests : Game
{
    [Fact]
    public void GameSceneStartsWithSavedStatsSettingsAndDelayedMap()
    {
        PlayerPrefs.SetInt("graphicsVal", 2);
        PlayerPrefs.SetInt("vibrate", 1);
        Load(1);
        // A first start saves gamestart as 1 and stats such as item11health 1. graphicsVal 2 turns
        // on post-processing and High at quality level 1, and vibrate 1 shows vibrateNO.
        Assert.Equal(1, PlayerPrefs.GetInt("gamestart"));
        Assert.Equal(1f, PlayerPrefs.GetFloat("item11health"));
        Assert.True(Get<PostProcessingBehaviour>().enabled && On("High") && !On("Low"));
        Assert.Equal(1, QualitySettings.GetQualityLevel());
        Assert.True(On("vibrateNO") && !On("vibrateYES"));
        // The map and area name appear two seconds in: hidden at 114 frames, shown at 126.
        Wait(1.9f);
        Assert.False(On("MiniMap") || On("ENVName"));
        Wait(0.2f);
        Assert.True(On("MiniMap") && On("ENVName"));
        // Later launches load the saved stats instead of writing them again.
        PlayerPrefs.SetFloat("playerhealth", 130);
        Load(2);
        Assert.Equal(130f, Get<vThirdPersonController>().maxHealth);
        Assert.Equal(130f, PlayerPrefs.GetFloat("playerhealth"));
    }

    [Fact]
    public void HealthUpgradesPayRaiseAndMaxOutAfterFour()
    {
        PlayerPrefs.SetInt("playercash", 4500);
        Load(1);
        Player.PlayerUpgradeSystem(0);
        // The first health upgrade costs 1000 and raises health from 100 to 115, with one tracker,
        // a 161-wide bar and HUD image 1.
        Assert.Equal(3500, PlayerPrefs.GetInt("playercash"));
        Assert.Equal(115f, Get<vThirdPersonController>().maxHealth);
        Assert.True(On("HealthTracker[1]") && !On("HealthTracker[2]"));
        Assert.Equal(161f, Player.HealthBar.sizeDelta.x);
        Assert.Same(Player.PlayHUDImages[1], Player.PlayerHUD.sprite);
        for (int i = 0; i < 3; i++)
        {
            Player.PlayerUpgradeSystem(0);
        }
        // Four upgrades spend 4000 of 4500 and max the stat; a try with 500 left only shows the
        // low-cash panel, with health saved at 160.
        Assert.Equal("Maxed", Player.StatPricesTxt[0].text);
        Assert.False(Player.StatButtons[0].interactable);
        Assert.Equal(500, PlayerPrefs.GetInt("playercash"));
        Player.PlayerUpgradeSystem(0);
        Assert.True(On("LowCashPanel"));
        Assert.Equal(160f, PlayerPrefs.GetFloat("playerhealth"));
    }

    [Fact]
    public void StaminaCooldownAndSpeedUpgradesRaiseTheirOwnStat()
    {
        PlayerPrefs.SetInt("playercash", 10000);
        Load(1);
        Player.PlayerUpgradeSystem(1);
        Player.PlayerUpgradeSystem(1);
        Player.PlayerUpgradeSystem(2);
        Player.PlayerUpgradeSystem(3);
        // Two stamina upgrades give 120 stamina and a 178-wide bar. Index 2 sets the cooldowns to
        // 3.5, 5.5 and 2.5, index 3 sets running speed to 4, and health stays at 100.
        Assert.Equal(120f, Get<vThirdPersonController>().maxStamina);
        Assert.Equal(178f, Player.StaminaBar.sizeDelta.x);
        Assert.Same(Player.PlayHUDImages[2], Player.PlayerHUD.sprite);
        Assert.Equal(new[] { 3.5f, 5.5f, 2.5f }, new[] { "cool0", "cool1", "cool2" }.Select(k => PlayerPrefs.GetFloat(k)));
        Assert.Equal(4f, Get<vThirdPersonController>().freeSpeed.runningSpeed);
        Assert.True(On("DamageTracker[1]") && On("SpeedTracker[1]"));
        Assert.Equal(100f, Get<vThirdPersonController>().maxHealth);
    }

    [Fact]
    public void SwordsEquipAndUnequipAndTheLoadoutCarriesToTheNextScene()
    {
        PlayerPrefs.SetInt("item3unlocked", 1);
        Load(1);
        Player.SwordEquip(3);
        // Equipping sword 3 shows only that sword and its unequip button, makes it the right
        // weapon, loads the sword controller and hides the unarmed colliders.
        Assert.True(On("Swords[3]") && !On("Swords[0]") && On("UnEquipBtns[3]") && !On("EquipBtns[3]"));
        Assert.Same(Find("Swords[3]").GetComponent<vMeleeWeapon>(), Get<vMeleeManager>().rightWeapon);
        Assert.Same(Player.AnimSword, Player.PlayerAnim.runtimeAnimatorController);
        Assert.Same(Find("Swords[3] blade"), Player.CurrentSword);
        Assert.False(On("UnArmedColliders[0]"));
        // The sword and its health icon carry into scene 2; after NoSwords, the next scene starts
        // unarmed.
        Load(2);
        Assert.True(On("Swords[3]") && On("SwordHealth"));
        Assert.Same(Player.SwordImages[3], Player.SwordHealth.GetComponent<UnityEngine.UI.Image>().sprite);
        Player.NoSwords();
        Assert.False(On("Swords[3]"));
        Assert.Same(Player.AnimUnarmed, Player.PlayerAnim.runtimeAnimatorController);
        Load(1);
        Assert.False(On("Swords[3]"));
        Assert.True(On("UnArmedColliders[0]"));
    }

    [Fact]
    public void SwordTrailsDrawOnlyWhileAttacking()
    {
        Load(1);
        // On layer 7, state B turns every trail on and Special turns them off, each seen after a
        // frame.
        Player.PlayerAnim.Play("B", 7);
        Engine.RunFrame();
        Assert.All(Player.Swords, s => Assert.True(s.GetComponent<MeleeWeaponTrail>().Emit));
        Player.PlayerAnim.Play("Special", 7);
        Engine.RunFrame();
        Assert.All(Player.Swords, s => Assert.False(s.GetComponent<MeleeWeaponTrail>().Emit));
    }

    // Equips sword 0 (a quarter off each hit) and strikes until its sword chance opens.
    void BreakSword()
    {
        // Four hits empty sword 0 by quarters without opening the panel; the fifth finds it empty,
        // opens the panel and freezes time.
        Player.SwordEquip(0);
        for (int i = 0; i < 4; i++)
        {
            Player.ReduceSwordHealth();
        }
        Assert.Equal(0f, Player.SwordHealthFill.fillAmount);
        Assert.False(On("SwordChancePanel"));
        Player.ReduceSwordHealth();
        Assert.True(On("SwordChancePanel"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void WornSwordOffersAVideoABuyBackOrGivingUp()
    {
        PlayerPrefs.SetInt("item0unlocked", 1);
        PlayerPrefs.SetInt("playercash", 1000);
        Load(1);
        BreakSword();
        Assert.Equal("300", Player.SCRepairText.text);
        Assert.Equal("1000", Player.SCPlayerCoins.text);
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        // Repair costs 300 of the player's 1000. Option 0 online marks the video as a repair and
        // keeps the panel; option 1 pays 300, refills the sword to 1, closes the panels and
        // resumes time.
        Player.SwordChanceOptions(0);
        Assert.Equal(1, PlayerPrefs.GetInt("isswordhealth"));
        Assert.True(On("SwordChancePanel"));
        Player.SwordChanceOptions(1);
        Engine.RunFrame();
        Assert.Equal(700, PlayerPrefs.GetInt("playercash"));
        Assert.Equal(1f, PlayerPrefs.GetFloat("item0health"));
        Assert.Equal(1f, Player.SwordHealthFill.fillAmount);
        Assert.False(On("SwordChancePanel") || On("ShopMessagePanel"));
        Assert.Equal(1, Time.timeScale);
        Player.SwordEquip(0);
        BreakSword();
        // Option 2 gives the sword up: it is locked and unequipped, time resumes, and later hits
        // open no panel.
        Player.SwordChanceOptions(2);
        Assert.Equal(0, PlayerPrefs.GetInt("item0unlocked"));
        Assert.False(On("Swords[0]"));
        Assert.True(On("SwordsLock[0]"));
        Assert.Equal(1, Time.timeScale);
        Player.ReduceSwordHealth();
        Assert.False(On("SwordChancePanel"));
    }

    [Fact]
    public void WearIsCheckedBeforeItIsTaken()
    {
        PlayerPrefs.SetInt("item4unlocked", 1);
        Load(1);
        PlayerPrefs.SetFloat("item4health", 0.05f);
        Player.SwordEquip(4);
        Player.ReduceSwordHealth();
        // Wear is checked before the hit is taken: 0.05 minus 0.125 gives -0.075 with no panel,
        // and the next hit, starting below zero, opens it.
        Assert.Equal(-0.075f, PlayerPrefs.GetFloat("item4health"), 4);
        Assert.False(On("SwordChancePanel"));
        Player.ReduceSwordHealth();
        Assert.Equal(4, PlayerPrefs.GetInt("currentitem"));
        Assert.True(On("SwordChancePanel"));
    }

    [Fact]
    public void ShopSellsASwordOnlyForEnoughCashAndRefreshesTheLocks()
    {
        PlayerPrefs.SetInt("playercash", 2000);
        Load(1);
        Player.ShopScript.BuyItem(6);
        // Sword 6 costs 1200 of 2000 and its lock lifts a frame later; sword 11, with 800 left, is
        // refused.
        Assert.Equal(800, PlayerPrefs.GetInt("playercash"));
        Assert.True(On("ShopMessagePanel"));
        Assert.True(On("SwordsLock[6]"));
        Engine.RunFrame();
        Assert.False(On("SwordsLock[6]"));
        Player.ShopScript.BuyItem(11);
        Engine.RunFrame();
        Assert.Equal(800, PlayerPrefs.GetInt("playercash"));
        Assert.Equal(0, PlayerPrefs.GetInt("item11unlocked"));
        Assert.True(On("SwordsLock[11]"));
    }

    [Fact]
    public void PauseMenusFreezeAndResume()
    {
        Load(1);
        Wait(2.1f);
        Player.PauseGame();
        // Waiting first lets the map appear, so pausing can be seen to hide it.
        Assert.True(On("PausePanel") && !On("MiniMap"));
        Assert.Equal(0, Time.timeScale);
        // PauseMenu(2) and Resume2 resume, Pause2 freezes time and hides the map, and PauseMenu(0)
        // loads menu scene 0.
        Player.PauseMenu(2);
        Assert.True(!On("PausePanel") && On("MiniMap"));
        Assert.Equal(1, Time.timeScale);
        Player.Pause2();
        Assert.Equal(0, Time.timeScale);
        Assert.False(On("MiniMap"));
        Player.Resume2();
        Assert.Equal(1, Time.timeScale);
        Player.PauseMenu(0);
        Wait(1);
        Assert.Equal(0, Scene);
    }

    [Fact]
    public void SettingsSwitchGraphicsAndVibration()
    {
        Load(1);
        Player.GraphicsManager(2);
        Assert.Equal(2, PlayerPrefs.GetInt("graphicsVal"));
        // Level 2 shows High with post-processing, level 1 drops post-processing at quality level
        // 1, and an unknown 7 falls back to 0 and Low.
        Assert.True(Get<PostProcessingBehaviour>().enabled && On("High") && !On("Med"));
        Player.GraphicsManager(1);
        Assert.False(Get<PostProcessingBehaviour>().enabled);
        Assert.Equal(1, QualitySettings.GetQualityLevel());
        Player.GraphicsManager(7);
        Assert.Equal(0, PlayerPrefs.GetInt("graphicsVal"));
        Assert.True(On("Low") && !On("Med"));
        int vibrations = Handheld.Vibrations;
        // From vibrate 0, the manager flips it to 1, shown by vibrateNO, and then back to 0; only
        // one of the two vibrateFunc calls vibrates.
        Player.vibrateFunc();
        Player.vibrateManager();
        Assert.True(On("vibrateNO") && !On("vibrateYES"));
        Player.vibrateFunc();
        Assert.Equal(vibrations + 1, Handheld.Vibrations);
        Player.vibrateManager();
        Assert.Equal(0, PlayerPrefs.GetInt("vibrate"));
        Assert.True(On("vibrateYES"));
    }

    [Fact]
    public void SpecialsPlayTheirEffectsOnTime()
    {
        PlayerPrefs.SetInt("item2unlocked", 1);
        Load(1);
        Animator body = Player.Player.GetComponent<Animator>();
        // Special 0 sets SpecialNumb to 0 and plays its sound. Special 1 spawns its effect at
        // Special1Location, y 2, and slows time, which is restored by 1.6 seconds with
        // TimeControlRunner gone.
        Player.SpecialAttack0();
        Assert.Equal(0, body.GetInteger("SpecialNumb"));
        Assert.Same(Player.Special0SFX, Player.SoundSource.LastPlayed);
        Player.Special1Location.transform.position = new Vector3(1, 2, 3);
        Player.SpecialAttack1();
        Assert.Equal(1, body.GetInteger("SpecialNumb"));
        Assert.Equal(2f, Find("Special1Prefab(Clone)").transform.position.y);
        Assert.True(Time.timeScale < 1);
        Wait(1.6f);
        Assert.Equal(1, Time.timeScale);
        Assert.Null(Find("TimeControlRunner"));
        // A pause during the slow motion stays paused until its own resume.
        Player.SpecialAttack1();
        Player.PauseGame();
        Wait(1.6f);
        Assert.Equal(0, Time.timeScale);
        Player.PauseMenu(2);
        Player.SwordEquip(2);
        // Special 2 hides the blade, spawns its effect by 2.05 seconds and shows the blade again a
        // second later.
        Player.SpecialAttack2();
        Assert.Equal(2, body.GetInteger("SpecialNumb"));
        Assert.False(On("Swords[2] blade"));
        Wait(2.05f);
        Assert.NotNull(Find("Special2Prefab(Clone)"));
        Assert.False(On("Swords[2] blade"));
        Wait(1);
        Assert.True(On("Swords[2] blade"));
        Player.AttackSound();
        Assert.Same(Player.PlayerSound, Player.SoundSource.LastPlayed);
        Player.CameraShake();
        // The shake is off again within 0.25 seconds.
        Assert.True(Get<FollowCameraController>().ScreenShake.Enabled);
        Wait(0.25f);
        Assert.False(Get<FollowCameraController>().ScreenShake.Enabled);
    }

    [Fact]
    public void SpecialCoversItsButtonUntilStaminaRecovers()
    {
        Load(1);
        // Outside state Special on layer 7, no stamina is spent.
        Player.SpecialAttack();
        Assert.Equal(100f, Get<vThirdPersonController>().currentStamina);
        Player.PlayerAnim.Play("Special", 7);
        Player.SpecialAttack();
        // In that state the button is covered until the next frame. Four more uses leave stamina
        // below the cost, so the cover stays until stamina recovers within 2.1 seconds.
        Assert.True(On("SpecialCover"));
        Assert.False(Player.SpecialBtn.interactable);
        Engine.RunFrame();
        Assert.False(On("SpecialCover"));
        for (int i = 0; i < 4; i++)
        {
            Player.SpecialAttack();
        }
        Engine.RunFrame();
        Assert.True(On("SpecialCover"));
        Assert.True(Get<vThirdPersonController>().currentStamina < Player.SpecialStaminaCost);
        Wait(2.1f);
        Assert.False(On("SpecialCover"));
        Assert.True(Player.SpecialBtn.interactable);
    }

    [Fact]
    public void PaidRareSwordsUnlockAndHideTheirPanels()
    {
        Load(1);
        Assert.True(On("RareSwordUnlock[1]"));
        Player.SwordsIAP();
        // After SwordsIAP and a reload, rare panels 1 and 3 and locks 9 and 11 are gone; panel 0
        // and lock 8 stay.
        Load(1);
        Assert.True(On("RareSwordUnlock[0]"));
        Assert.False(On("RareSwordUnlock[1]") || On("RareSwordUnlock[3]") || On("SwordsLock[9]") || On("SwordsLock[11]"));
        Assert.True(On("SwordsLock[8]"));
    }
}
