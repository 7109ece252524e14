/*
 * Plays the level scenes through LevelManager, PlayerController, TutorialManager and the triggers,
 * then checks saved PlayerPrefs, active objects, UI text and the scene index. PlayerPrefs are
 * seeded before Load so that the first frame reads them. Wait runs seconds times 60 frames, so
 * each delay is bracketed by one wait just under it and one just past it; Wait(3.05f) is 183
 * frames, three past a three-second delay.
 */
using System.Linq;
using AdvancedUtilities.Cameras;
using CinemaDirector;
using Invector;
using UnityEngine;
using Xunit;

public class LevelTests : Game
{
    /// <summary>
    /// Looked up on each use, so after a Load it is the LevelManager of the new scene.
    /// </summary>
    LevelManager Level
    {
        get { return Get<LevelManager>(); }
    }

    [Fact]
    public void QuestBoardAcceptsAQuestAndSendsThePlayerToItsScene()
    {
        PlayerPrefs.SetInt("questscleared", 2);
        Load(1);
        // With two quests cleared, index 2 is the open slot, unlocked and showing its accept
        // button; index 3 stays locked and only index 1 is marked complete.
        Assert.False(On("QuestLockPanels[2]") || On("QuestLockBtns[2]"));
        Assert.True(On("QuestLockPanels[3]") && On("QuestAcceptBtns[2]") && !On("QuestAcceptBtns[3]"));
        Assert.True(On("QuestCompleteText[1]") && !On("QuestCompleteText[2]"));
        Assert.True(On("QuestObjects[2]") && !On("QuestObjects[1]"));
        Player.PauseGame();
        Assert.StartsWith("No Quest Accepted", Player.PauseMenuText.text);
        Assert.True(On("NoQuestButtons"));
        // Accepting unfreezes time and swaps the quest list for the teleporter.
        Player.QuestAccept(2);
        Assert.Equal(1, Time.timeScale);
        Assert.True(On("QuestTeleporter") && On("QuestAccepted") && !On("QuestListPanel"));
        Player.PauseGame();
        Assert.Equal(Player.QuestObjectives[2], Player.PauseMenuText.text);
        Assert.True(On("IsQuestBtns") && !On("NoQuestButtons"));
        Player.QuestTransport();
        Wait(1);
        // The transport reaches scene 2 within 60 frames and saves isquest as 1 for the run.
        Assert.Equal(2, Scene);
        Assert.Equal(1, PlayerPrefs.GetInt("isquest"));
        // A board quest past the first one advances progress, and its clear panel shows its number.
        Player.PlayerIsAlive();
        Wait(3.05f);
        Assert.Equal(3, PlayerPrefs.GetInt("questscleared"));
        Assert.Equal("3", Player.QuestClearNumbTxt.text);
        Load(1);
        // Back on the board, isquest is 0 again and index 3 opens for three cleared.
        Assert.Equal(0, PlayerPrefs.GetInt("isquest"));
        Assert.True(On("QuestAcceptBtns[3]"));
    }

    [Fact]
    public void LevelClearPaysAdvancesAndMovesOn()
    {
        PlayerPrefs.SetInt("playercash", 100);
        PlayerPrefs.SetInt("questmainnew", 4);
        PlayerPrefs.SetInt("questscleared", 4);
        Load(2);
        Player.PlayerIsAlive();
        Assert.Equal(Player.CompletedMessage, Player.MessageTxt.text);
        Assert.True(On("MessagePanel"));
        Wait(3.05f);
        Assert.True(On("QuestClearPanel"));
        Assert.Equal(0, Time.timeScale);
        // The clear pays 500, taking cash from 100 to 600, and raises questscleared from 4 to 5;
        // no ad panel follows this first clear.
        Assert.Equal(600, PlayerPrefs.GetInt("playercash"));
        Assert.Equal(5, PlayerPrefs.GetInt("questscleared"));
        Assert.Equal("5", Player.QuestClearNumbTxt.text);
        Assert.Equal("600", Player.QuestClearCashTxt.text);
        Assert.DoesNotContain(Player.MyAdPanels, p => p.activeSelf);
        // Option 2 goes on to the next quest: questmainnew 4 becomes 5, played in scene 3. The
        // next clear shows 6 and one ad panel, and option 2 then loads scene 2.
        Player.LevelClearMenu(2);
        Wait(1);
        Assert.Equal(3, Scene);
        Assert.Equal(5, PlayerPrefs.GetInt("questmainnew"));
        Player.PlayerIsAlive();
        Wait(3.05f);
        Assert.Equal("6", Player.QuestClearNumbTxt.text);
        Assert.Single(Player.MyAdPanels, p => p.activeSelf);
        Player.LevelClearMenu(2);
        Wait(1);
        Assert.Equal(2, Scene);
        // Option 0 stays in scene 2; option 1 returns to menu scene 0.
        Player.LevelClearMenu(0);
        Wait(1);
        Assert.Equal(2, Scene);
        Player.LevelClearMenu(1);
        Wait(1);
        Assert.Equal(0, Scene);
    }

    [Theory]
    [InlineData(9, 9, 9)]
    [InlineData(5, 2, 5)]
    public void ClearedCountStopsAtNineAndReplaysDoNotAdvanceIt(int cleared, int played, int expected)
    {
        // At nine the count stays nine, and replaying quest 2 with five cleared leaves it at five.
        // The next quest is played + 1, capped at 9.
        PlayerPrefs.SetInt("questscleared", cleared);
        PlayerPrefs.SetInt("questmainnew", played);
        Load(3);
        Player.PlayerIsAlive();
        Wait(3.05f);
        Assert.Equal(expected, PlayerPrefs.GetInt("questscleared"));
        Player.LevelClearMenu(2);
        Assert.Equal(System.Math.Min(played + 1, 9), PlayerPrefs.GetInt("questmainnew"));
    }

    [Fact]
    public void GameOverShowsTheFailedMenu()
    {
        PlayerPrefs.SetInt("questmainnew", 6);
        Load(2);
        Player.PlayerIsDead();
        // The failed panel comes three seconds after the message and numbers the quest
        // questmainnew + 1, so 6 shows 7; the game-over ad flag is raised and time freezes.
        Assert.Equal(Player.FailedMessage, Player.MessageTxt.text);
        Wait(3.05f);
        Assert.True(On("QuestFailedPanel") && !On("QuestClearPanel"));
        Assert.Equal("7", Player.QuestFailedNumbTxt.text);
        Assert.Equal(1, PlayerPrefs.GetInt("adss_gameover"));
        Assert.Equal(0, Time.timeScale);
        Player.gameOverMenu(1);
        Wait(1);
        Assert.Equal(2, Scene);
        Player.gameOverMenu(0);
        Wait(1);
        Assert.Equal(0, Scene);
    }

    [Fact]
    public void TalkingToTheNpcLocksTheJoystickForTwelveSeconds()
    {
        Load(2);
        Level.InteractWithNPC();
        Assert.True(Level.NPCTask.IsPlaying);
        Assert.True(On("LevelStuffToTurnOn") && On("ButtonsCover"));
        Assert.False(On("NPCExclamationMark") || On("LevelTalkButton") || Player.Joystick.raycastTarget);
        // The lock lasts twelve seconds: it is still on at 714 frames and off, along with its
        // cover, by 726.
        Wait(11.9f);
        Assert.False(Player.Joystick.raycastTarget);
        Wait(0.2f);
        Assert.True(Player.Joystick.raycastTarget);
        Assert.False(On("ButtonsCover"));
    }

    [Fact]
    public void LastKillClearsTheLevelWithNpcAnimations()
    {
        Load(2);
        Assert.Equal("Loot Found: 0/3", Level.LootText.text);
        Level.EnemyKilled();
        Level.EnemyKilled();
        // Two kills leave IsIdle at 0; the third sets it to 1 on every NPC animator.
        Assert.Equal(0, Level.NPCAnimChange[0].GetInteger("IsIdle"));
        Level.EnemyKilled();
        Assert.True(Level.NPCAnimChange.All(a => a.GetInteger("IsIdle") == 1));
        // The message comes two seconds after the third kill: absent at 114 frames, shown at 126.
        Wait(1.9f);
        Assert.False(On("MessagePanel"));
        Wait(0.2f);
        Assert.True(On("MessagePanel"));
        Level.EnemyKilled();
        Wait(5);
        Assert.True(On("QuestClearPanel"));
        // After one more kill, the clear panel is up within five seconds and myad is saved as 1.
        Assert.Equal(1, PlayerPrefs.GetInt("myad"));
    }

    [Fact]
    public void BossAppearsThreeSecondsAfterTheLastKillAndClearsWhenKilled()
    {
        Load(3);
        for (int i = 0; i < 3; i++)
        {
            Level.EnemyKilled();
        }
        // The boss appears three seconds after the third kill, between 174 and 186 frames, with
        // its cutscene running.
        Wait(2.9f);
        Assert.False(On("Boss"));
        Wait(0.2f);
        Assert.True(On("Boss"));
        Assert.True(Level.BossCutscene.IsPlaying);
        Assert.False(On("MessagePanel"));
        Level.BossKilled();
        Wait(1.05f);
        Assert.True(On("MessagePanel"));
    }

    [Fact]
    public void DroppedCoinCountsOnceWhenThePlayerWalksIn()
    {
        Load(2);
        Find("LocationObj").transform.position = new Vector3(4, 0, 2);
        // The coin spawns at LocationObj's position, so its x is 4.
        Get<DropItem>().DropCoin();
        GameObject coin = Find("CoinsPrefab(Clone)");
        Assert.Equal(4f, coin.transform.position.x);
        Assert.True(coin.activeSelf);
        new GameObject("Enemy").AddComponent<Collider>();
        // A collider from another object collects nothing; the player's entry counts one coin,
        // updates the loot text and hides the coin.
        coin.SendMessage("OnTriggerEnter", Find("Enemy").GetComponent<Collider>());
        Assert.Equal(0, Level.CurrentCoinsNumb);
        Enter("CoinsPrefab(Clone)");
        Assert.Equal(1, Level.CurrentCoinsNumb);
        Assert.Equal("Loot Found: 1/3", Level.LootText.text);
        Assert.False(coin.activeSelf);
    }

    [Fact]
    public void TutorialRunsItsCutsceneChainToTheClear()
    {
        PlayerPrefs.SetInt("playercash", 200);
        Load(4);
        TutorialManager tutorial = Get<TutorialManager>();
        // Start tops 200 up by 500; the next test shows that no bonus is given from 500 up.
        Assert.Equal(700, PlayerPrefs.GetInt("playercash"));
        Wait(1.05f);
        Assert.True(tutorial.Cutscene1.IsPlaying);
        tutorial.Cutscene1End();
        Assert.True(tutorial.Cutscene2.IsPlaying && !tutorial.Cutscene1.IsPlaying);
        Assert.False(On("JoystickIndicator") || On("CutscenePanel"));
        tutorial.Cutscene2.Stop();
        // A second Cutscene1End after cutscene 2 was stopped does not restart it.
        tutorial.Cutscene1End();
        Assert.False(tutorial.Cutscene2.IsPlaying);
        tutorial.Cutscene2End();
        tutorial.Cutscene3End();
        Assert.True(tutorial.Cutscene4.IsPlaying && !On("SPAttackIndicator"));
        // The first Cutscene4End waits for a purchase and the first Cutscene5End for an equipped
        // sword; each plays on only after that.
        tutorial.Cutscene4End();
        Assert.False(tutorial.Cutscene5.IsPlaying);
        Player.ShopScript.BuyItem(0);
        tutorial.Cutscene4End();
        Assert.True(tutorial.Cutscene5.IsPlaying && !On("Shopkeeper") && !On("ShopkeeperTalkPanel"));
        tutorial.Cutscene5End();
        Assert.False(tutorial.Cutscene6.IsPlaying);
        Player.SwordEquip(0);
        tutorial.Cutscene5End();
        Assert.True(tutorial.Cutscene6.IsPlaying && !On("PlayerIconIndicator"));
        tutorial.PlayCutscene7();
        Assert.True(tutorial.Cutscene7.IsPlaying && !tutorial.Cutscene6.IsPlaying);
        // The enemy AI now detects the Player tag.
        tutorial.ChangeTagTutorial();
        Assert.Equal("Player", Get<v_AIMotor>().tagsToDetect[0]);
        tutorial.EnemyKilled();
        Wait(3.05f);
        // The tutorial clear saves tutorial as 1 without adding to questscleared, and option 2
        // then loads scene 2.
        Assert.Equal(1, PlayerPrefs.GetInt("tutorial"));
        Assert.Equal(0, PlayerPrefs.GetInt("questscleared"));
        Player.LevelClearMenu(2);
        Wait(1);
        Assert.Equal(2, Scene);
    }

    [Fact]
    public void TutorialGivesNoBonusFromFiveHundredUp()
    {
        PlayerPrefs.SetInt("playercash", 500);
        Load(4);
        Assert.Equal(500, PlayerPrefs.GetInt("playercash"));
    }

    [Fact]
    public void TriggersShowTheDialogueAndStartTheBossAreaOnce()
    {
        Load(2);
        Enter("ButtonTrigger");
        Assert.True(On("DialoguePanel"));
        Enter("ButtonTrigger", "OnTriggerExit");
        Assert.False(On("DialoguePanel"));
        Load(3);
        RenderSettings.ambientLight = new Color(1, 1, 1, 1);
        Enter("LastBossCutsceneTrigger");
        // The trigger sets ambient green to 105/255 and turns on both objects and the cutscene.
        Assert.Equal(105 / 255f, RenderSettings.ambientLight.g, 3);
        Assert.True(On("ObjectsToTurnOn[0]") && On("ObjectsToTurnOn[1]"));
        Cutscene cutscene = Get<LastBossCutsceneTrigger>().CutsceneToPlay;
        Assert.True(cutscene.IsPlaying);
        cutscene.Stop();
        Find("ObjectsToTurnOn[0]").SetActive(false);
        // A second entry neither replays the stopped cutscene nor turns the object back on.
        Enter("LastBossCutsceneTrigger");
        Assert.False(cutscene.IsPlaying || On("ObjectsToTurnOn[0]"));
    }

    [Fact]
    public void LockOnAttackStyleAndCutsceneCameraFollowTheirSwitches()
    {
        Load(1);
        Find("LockOnManager").SetActive(true);
        // Whether LockOnManager is active sets the camera's turn rate to SnapSpeed or 0 and saves
        // lockonmode as 1 or 0.
        Assert.Equal(Player.SnapSpeed, Get<FollowCameraController>().FollowRotation.AnglePerSecond);
        Assert.Equal(1, PlayerPrefs.GetInt("lockonmode"));
        Find("LockOnManager").SetActive(false);
        Assert.Equal(0, Get<FollowCameraController>().FollowRotation.AnglePerSecond);
        Assert.Equal(0, PlayerPrefs.GetInt("lockonmode"));
        Find("AttackStyleManager").SetActive(true);
        Assert.Same(Player.AnimSword, Player.PlayerAnim.runtimeAnimatorController);
        Find("AttackStyleManager").SetActive(false);
        Assert.Same(Player.AnimUnarmed, Player.PlayerAnim.runtimeAnimatorController);
        Load(2);
        Find("CameraHelper").transform.position = new Vector3(7, 1, 0);
        // After one frame, CutSceneCam has moved to CameraHelper's x of 7.
        Engine.RunFrame();
        Assert.Equal(7f, Find("CutSceneCam").transform.position.x);
    }
}
