/*
 * Runs the player's game-state layer for a Unity melee action game. It covers stats, sword
 * equipment and wear, quests, pause, level clear, game over and scene loading. Nearly all progress
 * is kept in PlayerPrefs keys rather than in fields: Start writes first-run defaults, then copies
 * the saved values into the Invector character controller and redraws the shop, sword, quest and
 * settings UI from them. UI buttons and animation events call the public methods, often with an
 * integer code chosen by a switch. Each sword slot index is shared by the Swords, SwordsLock,
 * EquipBtns, UnEquipBtns, SwordImages and SwordDamageReduction arrays and by the "itemNunlocked"
 * and "itemNhealth" keys. Pause, clear, game over and the sword chance panel freeze play by
 * setting Time.timeScale to 0, and Resume2, the pause menu or the next scene's Awake set it back
 * to 1.
 */
using Invector.CharacterController;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using System;
using System.Collections;
using UnityEngine.PostProcessing;
using AdvancedUtilities.Cameras;
using AdvancedUtilities.ObjectBehaviors;

/// <summary>
/// MonoBehaviour that sits in each gameplay scene and ties the character controller, melee manager,
/// shop and HUD to the saved PlayerPrefs state. Most methods reread PlayerPrefs instead of caching
/// values, so a key written by one method is seen at once by the others.
/// </summary>
public class PlayerController : MonoBehaviour
{
    [Space(3), Header("Scripts")]
    public vThirdPersonController controllerTemp;
    /// <summary>
    /// Melee manager that receives the equipped sword in SwordEquip, through both its GameObject
    /// and its vMeleeWeapon overload.
    /// </summary>
    public vMeleeManager combactTemp;
    /// <summary>
    /// Shop used by the sword chance panel for repair prices (ItemPrices) and for buying the broken
    /// item again (BuyItem).
    /// </summary>
    public ShopManager ShopScript;
    /// <summary>
    /// Player object whose Animator is read on layer 7 for the "Special" state and given the
    /// "SpecialNumb" parameter by the special attack methods.
    /// </summary>
    public GameObject Player;

    [Space(3), Header("GameManager")]
    public bool IsSurvival;

    [Space(3), Header("UI Panels")]
    public GameObject PlayerInfoPanel;
    public GameObject PausePanel;
    public GameObject QuestListPanel;
    public GameObject QuestClearPanel;
    public GameObject QuestFailedPanel;
    public GameObject MessagePanel;
    public GameObject RewardFailedPanel;
    public GameObject LowCashPanel;
    public GameObject LoadingPanel;
    public GameObject SwordChancePanel;

    [Space(3), Header("Player Swords")]
    public GameObject SwordHealth;
    public GameObject SwordHealthBG;
    public Image SwordHealthFill;
    /// <summary>
    /// Amount taken off a sword's 0..1 health on each ReduceSwordHealth call, indexed by sword
    /// slot. A value of 0.25 wears a full sword down to 0 in four hits, and the fifth hit opens the
    /// sword chance panel.
    /// </summary>
    public float[] SwordDamageReduction;
    /// <summary>
    /// Sword objects indexed by slot. SwordEquip switches on just one of them, and SwordTrail
    /// toggles the trail component on every entry, so each element needs a MeleeWeaponTrail and a
    /// grandchild at child 0 of child 0.
    /// </summary>
    public GameObject[] Swords;
    /// <summary>
    /// Lock overlays per slot: shown when "itemNunlocked" is 0 and hidden when it is 1 (see
    /// SwordsAvailability).
    /// </summary>
    public GameObject[] SwordsLock;
    public GameObject[] EquipBtns;
    public GameObject[] UnEquipBtns;
    public Sprite[] SwordImages;
    [HideInInspector]
    public GameObject CurrentSword;

    [Space(3), Header("Player Stats")]
    public Text[] StatPricesTxt;
    public Button[] StatButtons;
    /// <summary>
    /// Upgrade pips for health. HealthTrackerFunc turns on indices 0 through the saved tracker
    /// value inclusive, so at least one pip is always lit and a maxed tracker of 4 needs five
    /// entries.
    /// </summary>
    public GameObject[] HealthTracker;
    public GameObject[] StaminaTracker;
    public GameObject[] SpeedTracker;
    public GameObject[] DamageTracker;
    /// <summary>
    /// HUD portraits indexed by "myhudtracker", the higher of the health and stamina upgrade
    /// counts.
    /// </summary>
    public Sprite[] PlayHUDImages;
    /// <summary>
    /// Colliders used while unarmed, switched off whenever a sword is equipped and on again when
    /// the player goes back to fists.
    /// </summary>
    public GameObject[] UnArmedColliders;
    public Image PlayerHUD;
    public RectTransform HealthBar;
    public RectTransform StaminaBar;
    /// <summary>
    /// Prices for one upgrade step. They stay fixed however many steps were bought;
    /// PlayerUpgradeSystem compares them with "playercash" before charging.
    /// </summary>
    public int HealthPrice;
    public int StaminaPrice;
    public int SpeedPrice;
    public int CoolPrice;
    public Text PlayerStatCash;

    [Space(3), Header("Message Texts")]
    public Text MessageTxt;
    public string FailedMessage;
    public string CompletedMessage;

    [Space(3), Header("Sword Chance")]
    public Text SCRepairText;
    public Text SCPlayerCoins;

    [Space(3), Header("Sound")]
    public AudioSource SoundSource;
    public AudioClip GameOverMusic;
    public AudioClip LevelClearMusic;
    public AudioClip BGMusic;
    public AudioClip Special0SFX;
    public AudioClip Special1SFX;
    public AudioClip Special2SFX;
    public AudioClip PlayerSound;

    [Space(3), Header("Loading")]
    public Image ImageToFill;
    /// <summary>
    /// Handle of the scene load in progress. It is set by each menu method just before starting
    /// showProgress, which polls its isDone.
    /// </summary>
    private AsyncOperation LoadingProgress;
    /// <summary>
    /// Fake loading percentage from 0 to 100 that drives ImageToFill. It is a field, so a second
    /// load started from the same object continues from the value it had reached.
    /// </summary>
    private float counter = 0;

    [Space(3), Header("Controller")]
    public int LevelCoinsPayout = 500;

    [Space(3), Header("Pause")]
    public Text PauseMenuText;
    public GameObject IsQuestBtns;
    public GameObject NoQuestButtons;

    [Space(3), Header("Quest Stuff")]
    public Text QuestClearNumbTxt;
    public Text QuestCoinsEarnedText;
    public Text QuestClearCashTxt;
    public Text QuestFailedNumbTxt;
    public GameObject QuestAccepted;
    public GameObject QuestTeleporter;
    /// <summary>
    /// QuestLockPanels, QuestLockBtns, QuestAcceptBtns, QuestObjectivesText and QuestObjectives are
    /// read with the same quest index in QuestLocksManager. QuestCompleteText is read at that index
    /// and at the one before it.
    /// </summary>
    public GameObject[] QuestLockPanels;
    public GameObject[] QuestLockBtns;
    public GameObject[] QuestAcceptBtns;
    /// <summary>
    /// Quest-giver objects in the town. QuestLocksManager activates only the one whose index equals
    /// "questscleared".
    /// </summary>
    public GameObject[] QuestObjects;
    public GameObject[] QuestCompleteText;
    public string[] QuestObjectives;
    public Text[] QuestObjectivesText;
    public GameObject FadeObj;
    public GameObject vibrateNO;
    public GameObject vibrateYES;
    public FollowCameraController CamTemp;
    public Image Joystick;
    public GameObject MiniMap;
    public GameObject SpecialCover;
    public Button SpecialBtn;
    [HideInInspector]
    public bool DamageBool;
    /// <summary>
    /// Set when a special attack spends stamina. Update then keeps the special button covered until
    /// stamina has regained SpecialStaminaCost.
    /// </summary>
    private bool SpecialCheck;
    public GameObject Special1Prefab;
    public GameObject Special1Location;
    public GameObject Special2Prefab;
    public GameObject Special2Location;
    [Space(3), Header("Extra Stuff")]
    public float SpecialStaminaCost = 20;
    public TimeControlSO tc;

    public int SnapSpeed = 100;
    public GameObject ENVName;
    public GameObject SavePanel;
    public GameObject TutorialPanel;
    public GameObject[] RareSwordUnlock;
    public GameObject[] MyAdPanels;
    /// <summary>
    /// Index of the ad panel picked at random in LevelClear.
    /// </summary>
    private int Index;
    public static bool IsSwordCheck = false;

    [Space(3), Header("Graphics Manager")]
    public GameObject Low;
    public GameObject Med;
    public GameObject High;
    public GameObject bloomCam;

    [Space(3),Header("Animation Manager")]
    public Animator PlayerAnim;
    public RuntimeAnimatorController AnimSword;
    public RuntimeAnimatorController AnimUnarmed;

    /// <summary>
    /// Resets per-scene state before any Start runs.
    /// </summary>
    private void Awake()
    {
        // Arriving in the town clears the quest flag, so PauseGame shows the "no quest" text until
        // QuestAccept sets it again.
        if (SceneManager.GetActiveScene().name == "MainTown")
        {
            PlayerPrefs.SetInt("isquest", 0);
        }

        // Time.timeScale is global and survives scene loads. Pause, clear, game over and the sword
        // chance panel leave it at 0 when their menus load a scene, so each scene has to restart
        // time here.
        Time.timeScale = 1;
        FadeObj.SetActive(true);
        // Invoke runs on scaled time, so these timers start only because timeScale was set to 1
        // just above. The minimap and area name appear two seconds after the scene opens.
        Invoke("TurnOnMap", 2f);
        Invoke("TurnOnName", 2f);
        // Ad request flags start each scene at 0. LevelClear, GameOver and the reward methods
        // raise them to 1 as their events happen.
        PlayerPrefs.SetInt("adss_gameover", 0);
        PlayerPrefs.SetInt("adss_pause", 0);
        PlayerPrefs.SetInt("adss_clear", 0);
        PlayerPrefs.SetInt("adss_rewardVideo", 0);
    }

    /// <summary>
    /// Starts the music, then loads saved state into the controller and UI in a fixed order.
    /// </summary>
    private void Start()
    {
        // Background music is optional per scene; without it the AudioSource is left alone.
        if (BGMusic != null)
        {
            SoundSource.clip = BGMusic;
            SoundSource.Play();
            SoundSource.loop = true;
        }

        // On the very first run the key is absent and GetInt returns 0, so defaults are written
        // before statsManager reads them. Moving statsManager before this block would load zero
        // health and stamina on a fresh install.
        if (PlayerPrefs.GetInt("gamestart") == 0)
        {
            setStats();
            PlayerPrefs.SetInt("gamestart", 1);
        }

        // Each call below only reads PlayerPrefs and sets UI or controller state, so each can be
        // called again later to redraw after a change.
        RareSwordsTracker();
        statsManager();
        SwordsManager();
        SetStatsPrices();
        TrackerMaster();
        QuestLocksManager();
        SwordAvailabilityChecker();
        // A missing "graphicsVal" reads as 0, so a fresh install starts on the low preset.
        GraphicsStartManager(PlayerPrefs.GetInt("graphicsVal"));
        vibrateStartManager();
    }


    /// <summary>
    /// Per-frame polling of cash text, special-attack cooldown and sword-chance requests, followed
    /// by the sword trail toggle.
    /// </summary>
    private void Update()
    {
        // While the clear panel is open, the cash total shown there is refreshed every frame, so
        // coins added by other scripts appear without reopening it.
        if (QuestClearPanel.activeSelf)
        {
            UpdateCash();
        }

        PlayerStatCash.text = PlayerPrefs.GetInt("playercash").ToString();

        // Unlock step for the special button after SpecialAttack. With a cost of 20, stamina that
        // fell to 5 locks the button until regeneration brings it back to at least 20.
        if (SpecialCheck && controllerTemp.currentStamina >= SpecialStaminaCost)
        {
            SpecialCover.SetActive(false);
            SpecialCheck = false;
            SpecialBtn.interactable = true;
        }

        // IsSwordCheck is static, so any script can raise it without holding a reference to this
        // one. It is polled once per frame here. It refreshes the lock icons, the held sword's
        // health fill and the repair texts, then closes the sword chance panel and unpauses. It is
        // cleared straight away so that this work runs only once for each request.
        if (IsSwordCheck == true)
        {
            SwordAvailabilityChecker();
            SwordsManager();
            UpdateSCTexts();
            IsSwordCheck = false;
            SwordChancePanel.SetActive(false);
            Resume2();
        }

        SwordTrail();
    }

    /// <summary>
    /// Turns weapon trails on while layer 7 of PlayerAnim is in state "A", "B" or "C", and off in
    /// any other state. Every sword in the array is set, including inactive ones, so whichever is
    /// equipped follows the current state.
    /// </summary>
    private void SwordTrail()
    {
        if ((PlayerAnim.GetCurrentAnimatorStateInfo(7).IsName("A") || (PlayerAnim.GetCurrentAnimatorStateInfo(7).IsName("B") || (PlayerAnim.GetCurrentAnimatorStateInfo(7).IsName("C")))))
        {
            for (int i = 0; i < Swords.Length; i++)
            {
                Swords[i].GetComponent<MeleeWeaponTrail>().Emit = true;
            }
        }
        else
        {
            for (int i = 0; i < Swords.Length; i++)
            {
                Swords[i].GetComponent<MeleeWeaponTrail>().Emit = false;
            }
        }
    }

    /// <summary>
    /// Used by Invoke from Awake and by Resume2 and the pause menu resume.
    /// </summary>
    public void TurnOnMap()
    {
        MiniMap.SetActive(true);
    }

    public void TurnOffMap()
    {
        MiniMap.SetActive(false);
    }

    /// <summary>
    /// Shows the area name at about two seconds after load. When a save panel exists it shows that
    /// too and hides it two seconds later; the name is hidden four seconds after this call.
    /// </summary>
    private void TurnOnName()
    {
        ENVName.SetActive(true);

        if (SavePanel != null)
        {
            SavePanel.SetActive(true);
            Invoke("TurnOffSave", 2f);
        }

        Invoke("TurnOffName", 4f);
    }

    public void TurnOnTutorial()
    {
        if (TutorialPanel != null)
        {
            TutorialPanel.SetActive(true);
        }
    }

    private void TurnOffName()
    {
        ENVName.SetActive(false);
    }

    private void TurnOffSave()
    {
        SavePanel.SetActive(false);
    }

    /// <summary>
    /// Hides the rare-sword unlock prompts for indices 1 to "rareswords" inclusive; index 0 is
    /// never hidden. With "rareswords" at 3, as SwordsIAP sets it, entries 1, 2 and 3 are switched
    /// off.
    /// </summary>
    private void RareSwordsTracker()
    {
        for (int i = 0; i <= PlayerPrefs.GetInt("rareswords"); i++)
        {
            if (i > 0)
            {
                RareSwordUnlock[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Redraws the quest board from "questscleared" and enables only the next quest giver.
    /// </summary>
    private void QuestLocksManager()
    {
        for (int i = 0; i < QuestLockPanels.Length; i++)
        {
            // Quests up to and including the cleared count are open. With "questscleared" at 2,
            // quests 0, 1 and 2 can be accepted, 3 onward stay locked.
            if (i <= PlayerPrefs.GetInt("questscleared"))
            {
                QuestLockPanels[i].SetActive(false);
                QuestLockBtns[i].SetActive(false);
                QuestAcceptBtns[i].SetActive(true);


                // An open quest i marks the previous quest done, so quest 0 has no predecessor and
                // index i-1 is only used from 1 up. With a count of 2, completion texts 0 and 1
                // are shown.
                if (i != 0)
                {
                    QuestCompleteText[i - 1].SetActive(true);
                }
            }
            else
            {
                // Locked quests hide their own completion text, so a stale "complete" from an
                // earlier redraw does not stay visible.
                QuestLockPanels[i].SetActive(true);
                QuestLockBtns[i].SetActive(true);
                QuestAcceptBtns[i].SetActive(false);
                QuestCompleteText[i].SetActive(false);
            }

            QuestObjectivesText[i].text = QuestObjectives[i];
        }

        // Exactly the quest object whose index equals the cleared count is active. A count beyond
        // the array leaves none active.
        for (int i = 0; i < QuestObjects.Length; i++)
        {
            if (i == PlayerPrefs.GetInt("questscleared"))
            {
                QuestObjects[i].SetActive(true);
            }
            else
            {
                QuestObjects[i].SetActive(false);
            }
        }

    }

    /// <summary>
    /// First-run defaults. Health and stamina come from the controller's inspector values, the
    /// three cooldowns start at 4, 6 and 3, and run speed at 3. Every sword health is set to 1,
    /// which is a full fill on the 0..1 Image fill scale.
    /// </summary>
    private void setStats()
    {
        PlayerPrefs.SetFloat("playerhealth", controllerTemp.maxHealth);
        PlayerPrefs.SetFloat("playerstamina", controllerTemp.maxStamina);
        PlayerPrefs.SetFloat("cool0", 4f);
        PlayerPrefs.SetFloat("cool1", 6f);
        PlayerPrefs.SetFloat("cool2", 3f);
        PlayerPrefs.SetInt("playerspeed", 3);

        PlayerPrefs.SetFloat("item0health", 1f);
        PlayerPrefs.SetFloat("item1health", 1f);
        PlayerPrefs.SetFloat("item2health", 1f);
        PlayerPrefs.SetFloat("item3health", 1f);
        PlayerPrefs.SetFloat("item4health", 1f);
        PlayerPrefs.SetFloat("item5health", 1f);
        PlayerPrefs.SetFloat("item6health", 1f);
        PlayerPrefs.SetFloat("item7health", 1f);
        PlayerPrefs.SetFloat("item8health", 1f);
        PlayerPrefs.SetFloat("item9health", 1f);
        PlayerPrefs.SetFloat("item10health", 1f);
        PlayerPrefs.SetFloat("item11health", 1f);
    }

    /// <summary>
    /// Copies saved stats into the controller. Current health and stamina are set to the new
    /// maxima, so calling this after an upgrade also refills both bars.
    /// </summary>
    private void statsManager()
    {
        controllerTemp.maxHealth = PlayerPrefs.GetFloat("playerhealth");
        controllerTemp.currentHealth = PlayerPrefs.GetFloat("playerhealth");
        controllerTemp.maxStamina = PlayerPrefs.GetFloat("playerstamina");
        controllerTemp.currentStamina = PlayerPrefs.GetFloat("playerstamina");
        controllerTemp.freeSpeed.runningSpeed = PlayerPrefs.GetInt("playerspeed");
    }

    /// <summary>
    /// Price labels are written once at Start. A tracker method may later overwrite a label with
    /// "Maxed".
    /// </summary>
    private void SetStatsPrices()
    {

        StatPricesTxt[0].text = HealthPrice.ToString();
        StatPricesTxt[1].text = StaminaPrice.ToString();
        StatPricesTxt[2].text = CoolPrice.ToString();
        StatPricesTxt[3].text = SpeedPrice.ToString();
    }

    /// <summary>
    /// Restores the equipped sword from "Sword?" and "swordequipped", or goes to fists when
    /// "Sword?" is not 1. A missing key reads as 0, so a fresh install starts unarmed.
    /// </summary>
    public void SwordsManager()
    {
        if (PlayerPrefs.GetInt("Sword?") == 1)
        {
            SwordEquip(PlayerPrefs.GetInt("swordequipped"));
            UnArmedCollidersOnOff(false);
        }
        else
        {
            NoSwords();
            UnArmedCollidersOnOff(true);
        }
    }

    /// <summary>
    /// Sets every unarmed collider to Status.
    /// </summary>
    public void UnArmedCollidersOnOff(bool Status)
    {
        if (Status)
        {
            for (int i = 0; i < UnArmedColliders.Length; i++)
            {
                UnArmedColliders[i].SetActive(true);
            }
        }
        else
        {
            for (int i = 0; i < UnArmedColliders.Length; i++)
            {
                UnArmedColliders[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// StartDamage and StopDamage only set DamageBool, which the [HideInInspector] public field
    /// exposes to other components.
    /// </summary>
    public void StartDamage()
    {
        DamageBool = true;
    }

    public void StopDamage()
    {
        DamageBool = false;
    }

    /// <summary>
    /// Shows the success message, then after three seconds of scaled time runs LevelClear through
    /// callFunction.
    /// </summary>
    public void PlayerIsAlive()
    {
        MessagePanel.SetActive(true);
        MessageTxt.text = CompletedMessage;
        StartCoroutine(callFunction(1, 3.0f));
    }

    /// <summary>
    /// Shows the failure message, then after three seconds of scaled time runs GameOver through
    /// callFunction.
    /// </summary>
    public void PlayerIsDead()
    {
        MessagePanel.SetActive(true);
        MessageTxt.text = FailedMessage;
        StartCoroutine(callFunction(2, 3.0f));
    }

    /// <summary>
    /// val 1 leads to LevelClear and any other value to GameOver. WaitForSeconds counts scaled
    /// time, so the delay is stretched or halted while timeScale is below 1.
    /// </summary>
    IEnumerator callFunction(int val, float time)
    {
        yield return new WaitForSeconds(time);
        if (val == 1)
        {
            LevelClear();
        }
        else
        {
            GameOver();
        }
        yield return null;
    }

    /// <summary>
    /// Handles a won level: ad bookkeeping, music, quest progress, payout, then the clear panel
    /// with time frozen.
    /// </summary>
    private void LevelClear()
    {
        PlayerPrefs.SetInt("adss_clear", 1);
        // "myad" counts clears, and an ad panel opens on every second one. The count goes 1
        // (none), 2 (panel), 3 (none). Random.Range with ints excludes its upper bound, so any
        // index of MyAdPanels can be picked.
        PlayerPrefs.SetInt("myad", (PlayerPrefs.GetInt("myad") + 1));
        if (PlayerPrefs.GetInt("myad") % 2 == 0)
        {
            Index = UnityEngine.Random.Range(0, MyAdPanels.Length);
            MyAdPanels[Index].SetActive(true);
        }

        if (LevelClearMusic != null)
        {
            SoundSource.PlayOneShot(LevelClearMusic);
        }

        // Build index 4 is treated separately from the quest scenes: clearing it sets the
        // "tutorial" flag and does not touch quest progress.
        if (SceneManager.GetActiveScene().buildIndex == 4)
        {
            PlayerPrefs.SetInt("tutorial", 1);
        }

        if ((SceneManager.GetActiveScene().buildIndex != 4))
        {
            // Progress advances only when the cleared quest is at or beyond the current unlock
            // count. Clearing quest 3 with "questscleared" at 3 gives 4; replaying quest 1 with a
            // count of 3 leaves it unchanged. The count is capped at 9.
            if (PlayerPrefs.GetInt("questscleared") <= PlayerPrefs.GetInt("questmainnew"))
            {
                PlayerPrefs.SetInt("questscleared", (PlayerPrefs.GetInt("questscleared") + 1));

                if (PlayerPrefs.GetInt("questscleared") >= 10)
                {
                    PlayerPrefs.SetInt("questscleared", 9);
                }
            }
        }

        PlayerPrefs.SetInt("playercash", (PlayerPrefs.GetInt("playercash") + LevelCoinsPayout));
        QuestCoinsEarnedText.text = LevelCoinsPayout.ToString();
        QuestClearCashTxt.text = PlayerPrefs.GetInt("playercash").ToString();
        // Quest numbers are stored from 0 but shown from 1, so questmainnew 0 displays as "1".
        QuestClearNumbTxt.text = (PlayerPrefs.GetInt("questmainnew") + 1).ToString();
        // The minimap is hidden before freezing time so it does not draw over the clear panel.
        MiniMap.SetActive(false);
        QuestClearPanel.SetActive(true);
        Time.timeScale = 0;
    }

    private void UpdateCash()
    {
        QuestClearCashTxt.text = PlayerPrefs.GetInt("playercash").ToString();
    }

    /// <summary>
    /// Buttons on the clear panel: 0 reloads the current scene, 1 loads scene 0, and 2 moves on to
    /// the next level.
    /// </summary>
    public void LevelClearMenu(int action)
    {
        switch (action)
        {
            //Retry
            case 0:
                LoadingPanel.SetActive(true);
                LoadingProgress = Application.LoadLevelAsync(Application.loadedLevel);
                StartCoroutine(showProgress());
                break;
            //Main Menu
            case 1:
                LoadingPanel.SetActive(true);
                LoadingProgress = Application.LoadLevelAsync(0);
                StartCoroutine(showProgress());
                break;
            //Resume
            case 2:
                // Scene 4 continues into scene 2 without changing the quest index.
                if (SceneManager.GetActiveScene().buildIndex == 4)
                {
                    LoadingPanel.SetActive(true);
                    LoadingProgress = Application.LoadLevelAsync(2);
                    StartCoroutine(showProgress());
                }
                else if (SceneManager.GetActiveScene().buildIndex == 2)
                {
                    // From scene 2 the quest index is advanced, capped at 9, and scene 3 is
                    // loaded. A value of 8 becomes 9, and 9 stays 9.
                    if (PlayerPrefs.GetInt("questmainnew") < 9)
                    {
                        PlayerPrefs.SetInt("questmainnew", (PlayerPrefs.GetInt("questmainnew") + 1));
                    }
                    else
                    {
                        PlayerPrefs.SetInt("questmainnew", 9);
                    }

                    LoadingPanel.SetActive(true);
                    LoadingProgress = Application.LoadLevelAsync(3);
                    StartCoroutine(showProgress());
                }
                else
                {
                    // Every other scene also advances the capped index but loads scene 2, so play
                    // alternates between scenes 2 and 3 as QuestTransport does.
                    if (PlayerPrefs.GetInt("questmainnew") < 9)
                    {
                        PlayerPrefs.SetInt("questmainnew", (PlayerPrefs.GetInt("questmainnew") + 1));
                    }
                    else
                    {
                        PlayerPrefs.SetInt("questmainnew", 9);
                    }

                    LoadingPanel.SetActive(true);
                    LoadingProgress = Application.LoadLevelAsync(2);
                    StartCoroutine(showProgress());
                }

                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Opens the pause panel with either the current quest's objective or the no-quest text, and
    /// freezes time.
    /// </summary>
    public void PauseGame()
    {
        // The pause text indexes QuestObjectives with "questmainnew", so the saved index must stay
        // inside that array.
        if (PlayerPrefs.GetInt("isquest") == 1)
        {
            PauseMenuText.text = QuestObjectives[PlayerPrefs.GetInt("questmainnew")];
            IsQuestBtns.SetActive(true);
            NoQuestButtons.SetActive(false);
        }
        else
        {
            PauseMenuText.text = "No Quest Accepted Visit Quest Master for New Quest";
            IsQuestBtns.SetActive(false);
            NoQuestButtons.SetActive(true);
        }

        MiniMap.SetActive(false);
        PausePanel.SetActive(true);
        Time.timeScale = 0;
    }

    /// <summary>
    /// Pause panel buttons: 0 and 3 both load scene 0, 1 reloads the current scene, and 2 resumes.
    /// </summary>
    public void PauseMenu(int action)
    {
        switch (action)
        {
            //main menu
            case 0:
                LoadingPanel.SetActive(true);
                LoadingProgress = Application.LoadLevelAsync(0);
                StartCoroutine(showProgress());
                break;
            //Retry
            case 1:
                LoadingPanel.SetActive(true);
                LoadingProgress = Application.LoadLevelAsync(Application.loadedLevel);
                StartCoroutine(showProgress());
                break;
            //Resume
            case 2:
                // Resuming restores time before hiding the panel; the minimap is shown again,
                // mirroring PauseGame.
                Time.timeScale = 1;
                MiniMap.SetActive(true);
                PausePanel.SetActive(false);
                break;
            //Main Menu
            case 3:
                LoadingPanel.SetActive(true);
                LoadingProgress = Application.LoadLevelAsync(0);
                StartCoroutine(showProgress());
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Failure screen showing the quest number from 1, as on the clear panel. It raises the
    /// game-over ad flag and freezes time.
    /// </summary>
    private void GameOver()
    {
        QuestFailedNumbTxt.text = (PlayerPrefs.GetInt("questmainnew") + 1).ToString();
        MiniMap.SetActive(false);
        QuestFailedPanel.SetActive(true);

        PlayerPrefs.SetInt("adss_gameover", 1);

        if (GameOverMusic != null)
        {
            SoundSource.PlayOneShot(GameOverMusic);
        }

        Time.timeScale = 0;
    }

    /// <summary>
    /// Game-over buttons: 0 loads scene 0 and 1 reloads the current scene. Other codes do nothing.
    /// </summary>
    public void gameOverMenu(int action)
    {
        switch (action)
        {
            //main menu
            case 0:
                LoadingPanel.SetActive(true);
                LoadingProgress = Application.LoadLevelAsync(0);
                StartCoroutine(showProgress());
                break;
            //Retry
            case 1:
                LoadingPanel.SetActive(true);
                LoadingProgress = Application.LoadLevelAsync(Application.loadedLevel);
                StartCoroutine(showProgress());
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Fills the loading bar with a fake percentage while the real load runs. It advances 0.5 per
    /// frame up to 60, which takes 120 frames, then 0.05 per frame up to 80 (400 frames), then 0.01
    /// per frame up to 100 (2000 frames). yield return null resumes every frame even at timeScale
    /// 0, so the bar moves when loading from a frozen menu.
    /// </summary>
    IEnumerator showProgress()
    {
        MiniMap.SetActive(false);
        while (!LoadingProgress.isDone)
        {
            ImageToFill.fillAmount = counter / 100;

            if (counter < 60.0f)
            {
                counter += 0.5f;
            }
            else if (counter < 80.0f)
            {
                counter += 0.05f;
            }
            else if (counter < 100.0f)
            {
                counter += 0.01f;
            }
            yield return (null);
        }
        // The counter is set to 100 once the load reports done.
        counter = 100;
    }

    /// <summary>
    /// Records a reward request with "isswordhealth" 0 when a network is reachable; otherwise it
    /// shows the failure panel for two seconds. The method only writes PlayerPrefs keys. reward2
    /// does the same with "isswordhealth" 1.
    /// </summary>
    public void reward()
    {
        if (internetstatus())
        {
            PlayerPrefs.SetInt("isswordhealth", 0);
            PlayerPrefs.SetInt("adss_rewardVideo", 1);
        }
        else
        {
            RewardFailedPanel.SetActive(true);
            Invoke("closemessage", 2);
        }
    }

    public void reward2()
    {
        if (internetstatus())
        {
            PlayerPrefs.SetInt("isswordhealth", 1);
            PlayerPrefs.SetInt("adss_rewardVideo", 1);
        }
        else
        {
            RewardFailedPanel.SetActive(true);
            Invoke("closemessage", 2);
        }
    }

    private void closemessage()
    {
        RewardFailedPanel.SetActive(false);
    }

    /// <summary>
    /// True whenever a carrier or local network is reported. Unity's reachability check does not
    /// confirm that a remote server can be reached.
    /// </summary>
    public static bool internetstatus()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            return true;
        }

        return false;
    }

    public void QuestAccept(int x)
    {
        // The quest flag and index are saved before the teleporter appears. QuestTransport reads
        // "questmain" back to choose the scene; the level reads "questmainnew", as from the menu.
        PlayerPrefs.SetInt("isquest", 1);
        PlayerPrefs.SetInt("questmain", x);
        PlayerPrefs.SetInt("questmainnew", x);
        Resume2();
        QuestListPanel.SetActive(false);
        QuestTeleporter.SetActive(true);
        QuestAccepted.SetActive(true);
    }

    /// <summary>
    /// Loads the scene for the accepted quest: even quest numbers load scene 2 and odd ones scene
    /// 3. A value outside 0..9 loads nothing and leaves the loading panel hidden.
    /// </summary>
    public void QuestTransport()
    {
        switch (PlayerPrefs.GetInt("questmain"))
        {
            case 0:
                LoadingPanel.SetActive(true);
                LoadingProgress = Application.LoadLevelAsync(2);
                StartCoroutine(showProgress());
                break;
            case 1:
                LoadingPanel.SetActive(true);
                LoadingProgress = Application.LoadLevelAsync(3);
                StartCoroutine(showProgress());
                break;
            case 2:
                LoadingPanel.SetActive(true);
                LoadingProgress = Application.LoadLevelAsync(2);
                StartCoroutine(showProgress());
                break;
            case 3:
                LoadingPanel.SetActive(true);
                LoadingProgress = Application.LoadLevelAsync(3);
                StartCoroutine(showProgress());
                break;
            case 4:
                LoadingPanel.SetActive(true);
                LoadingProgress = Application.LoadLevelAsync(2);
                StartCoroutine(showProgress());
                break;
            case 5:
                LoadingPanel.SetActive(true);
                LoadingProgress = Application.LoadLevelAsync(3);
                StartCoroutine(showProgress());
                break;
            case 6:
                LoadingPanel.SetActive(true);
                LoadingProgress = Application.LoadLevelAsync(2);
                StartCoroutine(showProgress());
                break;
            case 7:
                LoadingPanel.SetActive(true);
                LoadingProgress = Application.LoadLevelAsync(3);
                StartCoroutine(showProgress());
                break;
            case 8:
                LoadingPanel.SetActive(true);
                LoadingProgress = Application.LoadLevelAsync(2);
                StartCoroutine(showProgress());
                break;
            case 9:
                LoadingPanel.SetActive(true);
                LoadingProgress = Application.LoadLevelAsync(3);
                StartCoroutine(showProgress());
                break;
        }
    }

    /// <summary>
    /// Buys one upgrade step if "playercash" covers the price, otherwise opens LowCashPanel. Health
    /// gains 15, stamina 10, each of the three cooldowns drops by 0.5 and speed rises by 1. Each
    /// case then bumps its tracker, redraws it and reloads stats into the controller. Codes outside
    /// 0..3 do nothing.
    /// </summary>
    public void PlayerUpgradeSystem(int x)
    {
        switch (x)
        {
            case 0:
                // Health example: with 500 cash and a price of 200, cash becomes 300, saved health
                // goes from 100 to 115 and the tracker from 0 to 1. statsManager then refills
                // current health to 115.
                if (PlayerPrefs.GetInt("playercash") >= HealthPrice)
                {
                    PlayerPrefs.SetInt("playercash", (PlayerPrefs.GetInt("playercash") - HealthPrice));
                    PlayerPrefs.SetFloat("playerhealth", (PlayerPrefs.GetFloat("playerhealth") + 15f));
                    PlayerPrefs.SetInt("myhealthtracker", (PlayerPrefs.GetInt("myhealthtracker") + 1));
                    HealthTrackerFunc();
                    statsManager();
                }
                else
                {
                    LowCashPanel.SetActive(true);
                }

                break;

            case 1:
                if (PlayerPrefs.GetInt("playercash") >= StaminaPrice)
                {
                    PlayerPrefs.SetInt("playercash", (PlayerPrefs.GetInt("playercash") - StaminaPrice));
                    PlayerPrefs.SetFloat("playerstamina", (PlayerPrefs.GetFloat("playerstamina") + 10f));
                    PlayerPrefs.SetInt("mystaminatracker", (PlayerPrefs.GetInt("mystaminatracker") + 1));
                    StaminaTrackerFunc();
                    statsManager();
                }
                else
                {
                    LowCashPanel.SetActive(true);
                }

                break;
            case 2:
                if (PlayerPrefs.GetInt("playercash") >= CoolPrice)
                {
                    PlayerPrefs.SetInt("playercash", (PlayerPrefs.GetInt("playercash") - CoolPrice));
                    // All three cooldowns move together. From the defaults 4, 6 and 3, one step
                    // gives 3.5, 5.5 and 2.5.
                    PlayerPrefs.SetFloat("cool0", (PlayerPrefs.GetFloat("cool0") - 0.5f));
                    PlayerPrefs.SetFloat("cool1", (PlayerPrefs.GetFloat("cool1") - 0.5f));
                    PlayerPrefs.SetFloat("cool2", (PlayerPrefs.GetFloat("cool2") - 0.5f));
                    PlayerPrefs.SetInt("cooltracker", (PlayerPrefs.GetInt("cooltracker") + 1));
                    CoolTrackerFunc();
                    statsManager();
                }
                else
                {
                    LowCashPanel.SetActive(true);
                }

                break;
            case 3:
                if (PlayerPrefs.GetInt("playercash") >= SpeedPrice)
                {
                    PlayerPrefs.SetInt("playercash", (PlayerPrefs.GetInt("playercash") - SpeedPrice));
                    PlayerPrefs.SetInt("playerspeed", (PlayerPrefs.GetInt("playerspeed") + 1));
                    PlayerPrefs.SetInt("speedtracker", (PlayerPrefs.GetInt("speedtracker", 0) + 1));
                    SpeedTrackerFunc();
                    statsManager();
                }
                else
                {
                    LowCashPanel.SetActive(true);
                }

                break;
        }
    }

    /// <summary>
    /// Lights pips 0 through "myhealthtracker", updates the HUD portrait and widens the health bar
    /// by 17 units per step from 144. Tracker 4 gives a width of 212, and from 4 on the price reads
    /// "Maxed" and the button is disabled.
    /// </summary>
    public void HealthTrackerFunc()
    {
        for (int i = 0; i <= PlayerPrefs.GetInt("myhealthtracker"); i++)
        {
            HealthTracker[i].SetActive(true);
        }

        // The portrait index is recomputed before it is read, so it reflects the upgrade just
        // bought.
        HudTracker();
        PlayerHUD.sprite = PlayHUDImages[PlayerPrefs.GetInt("myhudtracker", 0)];
        HealthBar.sizeDelta = new Vector2((144 + (17 * PlayerPrefs.GetInt("myhealthtracker"))), 69.44f);

        if (PlayerPrefs.GetInt("myhealthtracker") >= 4)
        {
            StatPricesTxt[0].text = "Maxed";
            StatButtons[0].interactable = false;
        }
    }

    /// <summary>
    /// Same scheme as the health tracker for stamina: width 144 plus 17 per step, locked at a
    /// tracker of 4 or more.
    /// </summary>
    public void StaminaTrackerFunc()
    {
        for (int i = 0; i <= PlayerPrefs.GetInt("mystaminatracker"); i++)
        {
            StaminaTracker[i].SetActive(true);
        }

        HudTracker();
        PlayerHUD.sprite = PlayHUDImages[PlayerPrefs.GetInt("myhudtracker", 0)];
        StaminaBar.sizeDelta = new Vector2((144 + (17 * PlayerPrefs.GetInt("mystaminatracker"))), 30.12f);

        if (PlayerPrefs.GetInt("mystaminatracker") >= 4)
        {
            StatPricesTxt[1].text = "Maxed";
            StatButtons[1].interactable = false;
        }
    }

    /// <summary>
    /// Cooldown pips are drawn into DamageTracker. This stat has no HUD bar, and it is locked at a
    /// tracker of 4 or more.
    /// </summary>
    public void CoolTrackerFunc()
    {
        for (int i = 0; i <= PlayerPrefs.GetInt("cooltracker"); i++)
        {
            DamageTracker[i].SetActive(true);
        }

        if (PlayerPrefs.GetInt("cooltracker") >= 4)
        {
            StatPricesTxt[2].text = "Maxed";
            StatButtons[2].interactable = false;

        }
    }

    /// <summary>
    /// Speed pips, locked at a tracker of 4 or more. The stat has no HUD bar.
    /// </summary>
    public void SpeedTrackerFunc()
    {
        for (int i = 0; i <= PlayerPrefs.GetInt("speedtracker"); i++)
        {
            SpeedTracker[i].SetActive(true);
        }

        if (PlayerPrefs.GetInt("speedtracker") >= 4)
        {
            StatPricesTxt[3].text = "Maxed";
            StatButtons[3].interactable = false;
        }
    }

    /// <summary>
    /// Stores the larger of the health and stamina tracker counts as the HUD portrait index; on a
    /// tie the health count is used. Health 3 and stamina 1 give portrait 3.
    /// </summary>
    private void HudTracker()
    {
        if (PlayerPrefs.GetInt("myhealthtracker") >= PlayerPrefs.GetInt("mystaminatracker"))
        {
            PlayerPrefs.SetInt("myhudtracker", PlayerPrefs.GetInt("myhealthtracker"));
        }
        else
        {
            PlayerPrefs.SetInt("myhudtracker", PlayerPrefs.GetInt("mystaminatracker"));
        }
    }

    /// <summary>
    /// Redraws all four stat trackers from saved counts, as used at Start.
    /// </summary>
    public void TrackerMaster()
    {
        HealthTrackerFunc();
        StaminaTrackerFunc();
        SpeedTrackerFunc();
        CoolTrackerFunc();
    }


    /// <summary>
    /// Shows the lock object y when x is 0 and hides it when x is 1. Any other x leaves y as it
    /// was.
    /// </summary>
    public void SwordsAvailability(int x, GameObject y)
    {
        switch (x)
        {
            case 0:
                y.SetActive(true);
                break;
            case 1:
                y.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// Syncs the twelve lock overlays with their "itemNunlocked" keys, slot N to SwordsLock[N]. A
    /// missing key reads as 0, so slots start locked.
    /// </summary>
    public void SwordAvailabilityChecker()
    {
        SwordsAvailability(PlayerPrefs.GetInt("item0unlocked"), SwordsLock[0]);
        SwordsAvailability(PlayerPrefs.GetInt("item1unlocked"), SwordsLock[1]);
        SwordsAvailability(PlayerPrefs.GetInt("item2unlocked"), SwordsLock[2]);
        SwordsAvailability(PlayerPrefs.GetInt("item3unlocked"), SwordsLock[3]);
        SwordsAvailability(PlayerPrefs.GetInt("item4unlocked"), SwordsLock[4]);
        SwordsAvailability(PlayerPrefs.GetInt("item5unlocked"), SwordsLock[5]);
        SwordsAvailability(PlayerPrefs.GetInt("item6unlocked"), SwordsLock[6]);
        SwordsAvailability(PlayerPrefs.GetInt("item7unlocked"), SwordsLock[7]);
        SwordsAvailability(PlayerPrefs.GetInt("item8unlocked"), SwordsLock[8]);
        SwordsAvailability(PlayerPrefs.GetInt("item9unlocked"), SwordsLock[9]);
        SwordsAvailability(PlayerPrefs.GetInt("item10unlocked"), SwordsLock[10]);
        SwordsAvailability(PlayerPrefs.GetInt("item11unlocked"), SwordsLock[11]);
    }

    /// <summary>
    /// Unequips every sword, restores all equip buttons, clears CurrentSword and the "Sword?" flag,
    /// and swaps in the unarmed animator. The sword health icons are hidden and the unarmed
    /// colliders enabled.
    /// </summary>
    public void NoSwords()
    {
        for (int i = 0; i < Swords.Length; i++)
        {
            Swords[i].SetActive(false);
            UnEquipBtns[i].SetActive(false);
            EquipBtns[i].SetActive(true);
        }

        CurrentSword = null;
        PlayerPrefs.SetInt("Sword?", 0);
        PlayerAnim.runtimeAnimatorController = AnimUnarmed;
        SwordHealthOnOff(false);
        UnArmedCollidersOnOff(true);
    }

    /// <summary>
    /// In both states the special button is left usable and its cover hidden; only the sword health
    /// icons differ.
    /// </summary>
    public void SwordHealthOnOff(bool IsOn)
    {
        if (IsOn)
        {
            SwordHealth.SetActive(true);
            SwordHealthBG.SetActive(true);
            SpecialBtn.interactable = true;
            SpecialCover.SetActive(false);
        }
        else
        {
            SwordHealth.SetActive(false);
            SwordHealthBG.SetActive(false);
            SpecialBtn.interactable = true;
            SpecialCover.SetActive(false);
        }
    }

    /// <summary>
    /// Equips sword slot x and saves it as "swordequipped". The unarmed colliders go off first, and
    /// a value outside 0..11 does only that. Each case is the same apart from its slot number and
    /// its "itemNhealth" key.
    /// </summary>
    public void SwordEquip(int x)
    {
        UnArmedCollidersOnOff(false);

        switch (x)
        {
            case 0:
                PlayerPrefs.SetInt("swordequipped", 0);

                // Only the matching slot is activated; all others are switched off and get their
                // equip button back, so at most one sword is active after the loop.
                for (int i = 0; i < Swords.Length; i++)
                {
                    if (i == PlayerPrefs.GetInt("swordequipped"))
                    {
                        Swords[i].SetActive(true);
                        // CurrentSword is the first child of the sword's first child. The special
                        // attack methods hide and show that object instead of the whole sword.
                        CurrentSword = Swords[i].transform.GetChild(0).transform.GetChild(0).gameObject;
                        // The melee manager is given the sword twice, first as a GameObject and
                        // then as its vMeleeWeapon component.
                        combactTemp.SetRightWeapon(Swords[i]);
                        combactTemp.SetRightWeapon(Swords[i].GetComponent<vMeleeWeapon>());
                        UnEquipBtns[i].SetActive(true);
                        EquipBtns[i].SetActive(false);
                        SwordHealthOnOff(true);
                        SwordHealth.GetComponent<Image>().sprite = SwordImages[i];
                        SwordHealthBG.GetComponent<Image>().sprite = SwordImages[i];
                        PlayerPrefs.SetInt("Sword?", 1);

                        PlayerAnim.runtimeAnimatorController = AnimSword;
                    }
                    else
                    {
                        Swords[i].SetActive(false);
                        UnEquipBtns[i].SetActive(false);
                        EquipBtns[i].SetActive(true);
                    }
                }

                // The health bar shows the saved wear of this slot, in the 0..1 range that
                // setStats starts at 1.
                SwordHealthFill.fillAmount = PlayerPrefs.GetFloat("item0health");
                break;
            case 1:
                PlayerPrefs.SetInt("swordequipped", 1);

                for (int i = 0; i < Swords.Length; i++)
                {
                    if (i == PlayerPrefs.GetInt("swordequipped"))
                    {
                        Swords[i].SetActive(true);
                        CurrentSword = Swords[i].transform.GetChild(0).transform.GetChild(0).gameObject;
                        combactTemp.SetRightWeapon(Swords[i]);
                        combactTemp.SetRightWeapon(Swords[i].GetComponent<vMeleeWeapon>());
                        UnEquipBtns[i].SetActive(true);
                        EquipBtns[i].SetActive(false);
                        SwordHealthOnOff(true);
                        SwordHealth.GetComponent<Image>().sprite = SwordImages[i];
                        SwordHealthBG.GetComponent<Image>().sprite = SwordImages[i];
                        PlayerPrefs.SetInt("Sword?", 1);

                        PlayerAnim.runtimeAnimatorController = AnimSword;
                    }
                    else
                    {
                        Swords[i].SetActive(false);
                        UnEquipBtns[i].SetActive(false);
                        EquipBtns[i].SetActive(true);
                    }
                }

                SwordHealthFill.fillAmount = PlayerPrefs.GetFloat("item1health");
                break;
            case 2:
                PlayerPrefs.SetInt("swordequipped", 2);

                for (int i = 0; i < Swords.Length; i++)
                {
                    if (i == PlayerPrefs.GetInt("swordequipped"))
                    {
                        Swords[i].SetActive(true);
                        CurrentSword = Swords[i].transform.GetChild(0).transform.GetChild(0).gameObject;
                        combactTemp.SetRightWeapon(Swords[i]);
                        combactTemp.SetRightWeapon(Swords[i].GetComponent<vMeleeWeapon>());
                        UnEquipBtns[i].SetActive(true);
                        EquipBtns[i].SetActive(false);
                        SwordHealthOnOff(true);
                        SwordHealth.GetComponent<Image>().sprite = SwordImages[i];
                        SwordHealthBG.GetComponent<Image>().sprite = SwordImages[i];
                        PlayerPrefs.SetInt("Sword?", 1);

                        PlayerAnim.runtimeAnimatorController = AnimSword;
                    }
                    else
                    {
                        Swords[i].SetActive(false);
                        UnEquipBtns[i].SetActive(false);
                        EquipBtns[i].SetActive(true);
                    }
                }

                SwordHealthFill.fillAmount = PlayerPrefs.GetFloat("item2health");
                break;
            case 3:
                PlayerPrefs.SetInt("swordequipped", 3);

                for (int i = 0; i < Swords.Length; i++)
                {
                    if (i == PlayerPrefs.GetInt("swordequipped"))
                    {
                        Swords[i].SetActive(true);
                        CurrentSword = Swords[i].transform.GetChild(0).transform.GetChild(0).gameObject;
                        combactTemp.SetRightWeapon(Swords[i]);
                        combactTemp.SetRightWeapon(Swords[i].GetComponent<vMeleeWeapon>());
                        UnEquipBtns[i].SetActive(true);
                        EquipBtns[i].SetActive(false);
                        SwordHealthOnOff(true);
                        SwordHealth.GetComponent<Image>().sprite = SwordImages[i];
                        SwordHealthBG.GetComponent<Image>().sprite = SwordImages[i];
                        PlayerPrefs.SetInt("Sword?", 1);

                        PlayerAnim.runtimeAnimatorController = AnimSword;
                    }
                    else
                    {
                        Swords[i].SetActive(false);
                        UnEquipBtns[i].SetActive(false);
                        EquipBtns[i].SetActive(true);
                    }
                }

                SwordHealthFill.fillAmount = PlayerPrefs.GetFloat("item3health");
                break;
            case 4:
                PlayerPrefs.SetInt("swordequipped", 4);

                for (int i = 0; i < Swords.Length; i++)
                {
                    if (i == PlayerPrefs.GetInt("swordequipped"))
                    {
                        Swords[i].SetActive(true);
                        CurrentSword = Swords[i].transform.GetChild(0).transform.GetChild(0).gameObject;
                        combactTemp.SetRightWeapon(Swords[i]);
                        combactTemp.SetRightWeapon(Swords[i].GetComponent<vMeleeWeapon>());
                        UnEquipBtns[i].SetActive(true);
                        EquipBtns[i].SetActive(false);
                        SwordHealthOnOff(true);
                        SwordHealth.GetComponent<Image>().sprite = SwordImages[i];
                        SwordHealthBG.GetComponent<Image>().sprite = SwordImages[i];
                        PlayerPrefs.SetInt("Sword?", 1);

                        PlayerAnim.runtimeAnimatorController = AnimSword;
                    }
                    else
                    {
                        Swords[i].SetActive(false);
                        UnEquipBtns[i].SetActive(false);
                        EquipBtns[i].SetActive(true);
                    }
                }

                SwordHealthFill.fillAmount = PlayerPrefs.GetFloat("item4health");
                break;
            case 5:
                PlayerPrefs.SetInt("swordequipped", 5);

                for (int i = 0; i < Swords.Length; i++)
                {
                    if (i == PlayerPrefs.GetInt("swordequipped"))
                    {
                        Swords[i].SetActive(true);
                        CurrentSword = Swords[i].transform.GetChild(0).transform.GetChild(0).gameObject;
                        combactTemp.SetRightWeapon(Swords[i]);
                        combactTemp.SetRightWeapon(Swords[i].GetComponent<vMeleeWeapon>());
                        UnEquipBtns[i].SetActive(true);
                        EquipBtns[i].SetActive(false);
                        SwordHealthOnOff(true);
                        SwordHealth.GetComponent<Image>().sprite = SwordImages[i];
                        SwordHealthBG.GetComponent<Image>().sprite = SwordImages[i];
                        PlayerPrefs.SetInt("Sword?", 1);

                        PlayerAnim.runtimeAnimatorController = AnimSword;
                    }
                    else
                    {
                        Swords[i].SetActive(false);
                        UnEquipBtns[i].SetActive(false);
                        EquipBtns[i].SetActive(true);
                    }
                }

                SwordHealthFill.fillAmount = PlayerPrefs.GetFloat("item5health");
                break;
            case 6:
                PlayerPrefs.SetInt("swordequipped", 6);

                for (int i = 0; i < Swords.Length; i++)
                {
                    if (i == PlayerPrefs.GetInt("swordequipped"))
                    {
                        Swords[i].SetActive(true);
                        CurrentSword = Swords[i].transform.GetChild(0).transform.GetChild(0).gameObject;
                        combactTemp.SetRightWeapon(Swords[i]);
                        combactTemp.SetRightWeapon(Swords[i].GetComponent<vMeleeWeapon>());
                        UnEquipBtns[i].SetActive(true);
                        EquipBtns[i].SetActive(false);
                        SwordHealthOnOff(true);
                        SwordHealth.GetComponent<Image>().sprite = SwordImages[i];
                        SwordHealthBG.GetComponent<Image>().sprite = SwordImages[i];
                        PlayerPrefs.SetInt("Sword?", 1);

                        PlayerAnim.runtimeAnimatorController = AnimSword;
                    }
                    else
                    {
                        Swords[i].SetActive(false);
                        UnEquipBtns[i].SetActive(false);
                        EquipBtns[i].SetActive(true);
                    }
                }

                SwordHealthFill.fillAmount = PlayerPrefs.GetFloat("item6health");
                break;
            case 7:
                PlayerPrefs.SetInt("swordequipped", 7);

                for (int i = 0; i < Swords.Length; i++)
                {
                    if (i == PlayerPrefs.GetInt("swordequipped"))
                    {
                        Swords[i].SetActive(true);
                        CurrentSword = Swords[i].transform.GetChild(0).transform.GetChild(0).gameObject;
                        combactTemp.SetRightWeapon(Swords[i]);
                        combactTemp.SetRightWeapon(Swords[i].GetComponent<vMeleeWeapon>());
                        UnEquipBtns[i].SetActive(true);
                        EquipBtns[i].SetActive(false);
                        SwordHealthOnOff(true);
                        SwordHealth.GetComponent<Image>().sprite = SwordImages[i];
                        SwordHealthBG.GetComponent<Image>().sprite = SwordImages[i];
                        PlayerPrefs.SetInt("Sword?", 1);

                        PlayerAnim.runtimeAnimatorController = AnimSword;
                    }
                    else
                    {
                        Swords[i].SetActive(false);
                        UnEquipBtns[i].SetActive(false);
                        EquipBtns[i].SetActive(true);
                    }
                }

                SwordHealthFill.fillAmount = PlayerPrefs.GetFloat("item7health");
                break;
            case 8:
                PlayerPrefs.SetInt("swordequipped", 8);

                for (int i = 0; i < Swords.Length; i++)
                {
                    if (i == PlayerPrefs.GetInt("swordequipped"))
                    {
                        Swords[i].SetActive(true);
                        CurrentSword = Swords[i].transform.GetChild(0).transform.GetChild(0).gameObject;
                        combactTemp.SetRightWeapon(Swords[i]);
                        combactTemp.SetRightWeapon(Swords[i].GetComponent<vMeleeWeapon>());
                        UnEquipBtns[i].SetActive(true);
                        EquipBtns[i].SetActive(false);
                        SwordHealthOnOff(true);
                        SwordHealth.GetComponent<Image>().sprite = SwordImages[i];
                        SwordHealthBG.GetComponent<Image>().sprite = SwordImages[i];
                        PlayerPrefs.SetInt("Sword?", 1);

                        PlayerAnim.runtimeAnimatorController = AnimSword;
                    }
                    else
                    {
                        Swords[i].SetActive(false);
                        UnEquipBtns[i].SetActive(false);
                        EquipBtns[i].SetActive(true);
                    }
                }

                SwordHealthFill.fillAmount = PlayerPrefs.GetFloat("item8health");
                break;
            case 9:
                PlayerPrefs.SetInt("swordequipped", 9);

                for (int i = 0; i < Swords.Length; i++)
                {
                    if (i == PlayerPrefs.GetInt("swordequipped"))
                    {
                        Swords[i].SetActive(true);
                        CurrentSword = Swords[i].transform.GetChild(0).transform.GetChild(0).gameObject;
                        combactTemp.SetRightWeapon(Swords[i]);
                        combactTemp.SetRightWeapon(Swords[i].GetComponent<vMeleeWeapon>());
                        UnEquipBtns[i].SetActive(true);
                        EquipBtns[i].SetActive(false);
                        SwordHealthOnOff(true);
                        SwordHealth.GetComponent<Image>().sprite = SwordImages[i];
                        SwordHealthBG.GetComponent<Image>().sprite = SwordImages[i];
                        PlayerPrefs.SetInt("Sword?", 1);

                        PlayerAnim.runtimeAnimatorController = AnimSword;
                    }
                    else
                    {
                        Swords[i].SetActive(false);
                        UnEquipBtns[i].SetActive(false);
                        EquipBtns[i].SetActive(true);
                    }
                }

                SwordHealthFill.fillAmount = PlayerPrefs.GetFloat("item9health");
                break;
            case 10:
                PlayerPrefs.SetInt("swordequipped", 10);

                for (int i = 0; i < Swords.Length; i++)
                {
                    if (i == PlayerPrefs.GetInt("swordequipped"))
                    {
                        Swords[i].SetActive(true);
                        CurrentSword = Swords[i].transform.GetChild(0).transform.GetChild(0).gameObject;
                        combactTemp.SetRightWeapon(Swords[i]);
                        combactTemp.SetRightWeapon(Swords[i].GetComponent<vMeleeWeapon>());
                        UnEquipBtns[i].SetActive(true);
                        EquipBtns[i].SetActive(false);
                        SwordHealthOnOff(true);
                        SwordHealth.GetComponent<Image>().sprite = SwordImages[i];
                        SwordHealthBG.GetComponent<Image>().sprite = SwordImages[i];
                        PlayerPrefs.SetInt("Sword?", 1);

                        PlayerAnim.runtimeAnimatorController = AnimSword;
                    }
                    else
                    {
                        Swords[i].SetActive(false);
                        UnEquipBtns[i].SetActive(false);
                        EquipBtns[i].SetActive(true);
                    }
                }

                SwordHealthFill.fillAmount = PlayerPrefs.GetFloat("item10health");
                break;
            case 11:
                PlayerPrefs.SetInt("swordequipped", 11);

                for (int i = 0; i < Swords.Length; i++)
                {
                    if (i == PlayerPrefs.GetInt("swordequipped"))
                    {
                        Swords[i].SetActive(true);
                        CurrentSword = Swords[i].transform.GetChild(0).transform.GetChild(0).gameObject;
                        combactTemp.SetRightWeapon(Swords[i]);
                        combactTemp.SetRightWeapon(Swords[i].GetComponent<vMeleeWeapon>());
                        UnEquipBtns[i].SetActive(true);
                        EquipBtns[i].SetActive(false);
                        SwordHealthOnOff(true);
                        SwordHealth.GetComponent<Image>().sprite = SwordImages[i];
                        SwordHealthBG.GetComponent<Image>().sprite = SwordImages[i];
                        PlayerPrefs.SetInt("Sword?", 1);

                        PlayerAnim.runtimeAnimatorController = AnimSword;
                    }
                    else
                    {
                        Swords[i].SetActive(false);
                        UnEquipBtns[i].SetActive(false);
                        EquipBtns[i].SetActive(true);
                    }
                }

                SwordHealthFill.fillAmount = PlayerPrefs.GetFloat("item11health");
                break;
        }
    }

    /// <summary>
    /// Applies a saved graphics preset without saving it again. Preset 0 uses quality level 0 with
    /// post-processing off, 1 uses level 1 with it off, and 2 uses level 1 with bloom on; any other
    /// value behaves as 0. The Low, Med and High objects show which preset is active.
    /// </summary>
    private void GraphicsStartManager(int x)
    {
        switch (x)
        {
            case 0:
                bloomCam.GetComponent<PostProcessingBehaviour>().enabled = false;
                QualitySettings.SetQualityLevel(0);
                Low.gameObject.SetActive(true);
                Med.gameObject.SetActive(false);
                High.gameObject.SetActive(false);
                break;
            case 1:
                bloomCam.GetComponent<PostProcessingBehaviour>().enabled = false;
                QualitySettings.SetQualityLevel(1);
                Low.gameObject.SetActive(false);
                Med.gameObject.SetActive(true);
                High.gameObject.SetActive(false);
                break;
            case 2:
                bloomCam.GetComponent<PostProcessingBehaviour>().enabled = true;
                QualitySettings.SetQualityLevel(1);
                Low.gameObject.SetActive(false);
                Med.gameObject.SetActive(false);
                High.gameObject.SetActive(true);
                break;
            default:
                bloomCam.GetComponent<PostProcessingBehaviour>().enabled = false;
                QualitySettings.SetQualityLevel(0);
                Low.gameObject.SetActive(true);
                Med.gameObject.SetActive(false);
                High.gameObject.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// Same presets as GraphicsStartManager, but each choice is saved to "graphicsVal". Any unknown
    /// code is stored as 0, so the next scene starts on low.
    /// </summary>
    public void GraphicsManager(int x)
    {
        switch (x)
        {
            case 0:
                PlayerPrefs.SetInt("graphicsVal", 0);
                bloomCam.GetComponent<PostProcessingBehaviour>().enabled = false;
                QualitySettings.SetQualityLevel(0);
                Low.gameObject.SetActive(true);
                Med.gameObject.SetActive(false);
                High.gameObject.SetActive(false);
                break;
            case 1:
                PlayerPrefs.SetInt("graphicsVal", 1);
                bloomCam.GetComponent<PostProcessingBehaviour>().enabled = false;
                QualitySettings.SetQualityLevel(1);
                Low.gameObject.SetActive(false);
                Med.gameObject.SetActive(true);
                High.gameObject.SetActive(false);
                break;
            case 2:
                PlayerPrefs.SetInt("graphicsVal", 2);
                bloomCam.GetComponent<PostProcessingBehaviour>().enabled = true;
                QualitySettings.SetQualityLevel(1);
                Low.gameObject.SetActive(false);
                Med.gameObject.SetActive(false);
                High.gameObject.SetActive(true);
                break;
            default:
                PlayerPrefs.SetInt("graphicsVal", 0);
                bloomCam.GetComponent<PostProcessingBehaviour>().enabled = false;
                QualitySettings.SetQualityLevel(0);
                Low.gameObject.SetActive(true);
                Med.gameObject.SetActive(false);
                High.gameObject.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// In "vibrate", 0 means on (vibrateYES shown) and 1 means off. A missing key reads as 0, so
    /// vibration starts enabled, and any other stored value leaves both toggles as they are.
    /// </summary>
    public void vibrateStartManager()
    {
        if (PlayerPrefs.GetInt("vibrate") == 0)
        {
            vibrateNO.SetActive(false);
            vibrateYES.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("vibrate") == 1)
        {
            vibrateNO.SetActive(true);
            vibrateYES.SetActive(false);
        }
    }

    /// <summary>
    /// Flips "vibrate" between 0 and 1 and swaps the two toggle objects to match.
    /// </summary>
    public void vibrateManager()
    {
        if (PlayerPrefs.GetInt("vibrate") == 0)
        {
            vibrateNO.SetActive(true);
            vibrateYES.SetActive(false);
            PlayerPrefs.SetInt("vibrate", 1);
        }
        else if (PlayerPrefs.GetInt("vibrate") == 1)
        {
            vibrateNO.SetActive(false);
            vibrateYES.SetActive(true);
            PlayerPrefs.SetInt("vibrate", 0);
        }
    }

    /// <summary>
    /// Vibrates the device only when the setting is 0, the "on" state.
    /// </summary>
    public void vibrateFunc()
    {
        if (PlayerPrefs.GetInt("vibrate") == 0)
        {
            Handheld.Vibrate();
        }
    }

    public void CamSnap()
    {

    }

    /// <summary>
    /// Charges stamina only when layer 7 of the player's Animator is in the "Special" state. It
    /// then covers and disables the special button and sets SpecialCheck, so Update unlocks it once
    /// stamina is back to the cost.
    /// </summary>
    public void SpecialAttack()
    {
        if ((Player.GetComponent<Animator>().GetCurrentAnimatorStateInfo(7).IsName("Special")) == true)
        {
            controllerTemp.currentStamina -= SpecialStaminaCost;
            SpecialCover.SetActive(true);
            SpecialBtn.interactable = false;
            SpecialCheck = true;
        }
    }

    /// <summary>
    /// Selects special animation 0 and plays its sound if one is assigned.
    /// </summary>
    public void SpecialAttack0()
    {
        //Soul Bash
        Player.GetComponent<Animator>().SetInteger("SpecialNumb", 0);
        if (Special0SFX != null)
        {
            SoundSource.PlayOneShot(Special0SFX);
        }
    }

    public void AttackSound()
    {
        SoundSource.PlayOneShot(PlayerSound);
    }

    /// <summary>
    /// Selects special animation 1, spawns Special1Prefab at the marker's position and rotation,
    /// triggers the time-control asset and plays its sound if assigned.
    /// </summary>
    public void SpecialAttack1()
    {
        //MagicWave
        Player.GetComponent<Animator>().SetInteger("SpecialNumb", 1);
        Instantiate(Special1Prefab, Special1Location.transform.position, Special1Location.transform.rotation);
        tc.Trigger();

        if (Special1SFX != null)
        {
            SoundSource.PlayOneShot(Special1SFX);
        }
        
    }

    /// <summary>
    /// Selects special animation 2 and hides the held sword model. Two seconds later
    /// InstantiateSpecial3 spawns the effect, and one second after that SwordActive shows the sword
    /// again. Both delays are scaled time. When unarmed, CurrentSword is null and no sword is
    /// hidden.
    /// </summary>
    public void SpecialAttack2()
    {
        if (CurrentSword != null)
        {
            CurrentSword.SetActive(false);
        }
        //swordswirl
        Player.GetComponent<Animator>().SetInteger("SpecialNumb", 2);
        Invoke("InstantiateSpecial3", 2f);
    }

    /// <summary>
    /// Plays the optional sound and spawns Special2Prefab at its marker. The sword is re-shown only
    /// if one was held, which keeps SwordActive from touching a null CurrentSword.
    /// </summary>
    private void InstantiateSpecial3()
    {
        if (Special2SFX != null)
        {
            SoundSource.PlayOneShot(Special2SFX);
        }

        Instantiate(Special2Prefab, Special2Location.transform.position, Special2Location.transform.rotation);

        if (CurrentSword != null)
        {
            Invoke("SwordActive", 1f);
        }
    }

    private void SwordActive()
    {
        CurrentSword.SetActive(true);
    }

    /// <summary>
    /// Lets the joystick image receive raycasts again, so it reacts to touches.
    /// </summary>
    public void ChangeBack()
    {
        Joystick.raycastTarget = true;
    }

    /// <summary>
    /// Turns the follow camera's screen shake on for 0.2 seconds of scaled time.
    /// </summary>
    public void CameraShake()
    {
        CamTemp.ScreenShake.Enabled = true;
        Invoke("CameraShakeOff", .2f);
    }

    private void CameraShakeOff()
    {
        CamTemp.ScreenShake.Enabled = false;
    }

    /// <summary>
    /// Freezes time and hides the minimap; Resume2 undoes both.
    /// </summary>
    public void Pause2()
    {
        TurnOffMap();
        Time.timeScale = 0;
    }

    public void Resume2()
    {
        Time.timeScale = 1;
        TurnOnMap();
    }

    /// <summary>
    /// Wears the equipped sword by one hit. When "Sword?" is not 1 nothing happens, so fists take
    /// no wear.
    /// </summary>
    public void ReduceSwordHealth()
    {
        if (PlayerPrefs.GetInt("Sword?") == 1)
        {
            SwordHealthManager(PlayerPrefs.GetInt("swordequipped"));
        }
    }

    /// <summary>
    /// Pauses the game and opens the panel that offers repairing, rebuying or giving up the broken
    /// sword.
    /// </summary>
    private void SwordChance()
    {
        Pause2();
        SwordChancePanel.SetActive(true);
        UpdateSCTexts();
    }

    /// <summary>
    /// The repair price comes from the shop's price list at "currentitem", which SwordHealthManager
    /// sets to the broken sword's slot before opening the panel.
    /// </summary>
    private void UpdateSCTexts()
    {
        SCRepairText.text = ShopScript.ItemPrices[PlayerPrefs.GetInt("currentitem")].ToString();
        SCPlayerCoins.text = PlayerPrefs.GetInt("playercash").ToString();
    }

    /// <summary>
    /// Marks three rare swords as owned and unlocks slots 9, 10 and 11. RareSwordsTracker and
    /// SwordAvailabilityChecker pick this up the next time they run.
    /// </summary>
    public void SwordsIAP()
    {
        PlayerPrefs.SetInt("rareswords", 3);
        PlayerPrefs.SetInt("item9unlocked", 1);
        PlayerPrefs.SetInt("item10unlocked", 1);
        PlayerPrefs.SetInt("item11unlocked", 1);
    }

    /// <summary>
    /// Sword chance panel actions: 0 records a reward request through reward2 and leaves the panel
    /// open. 1 calls BuyItem for the broken slot, then refreshes the texts, closes the panels and
    /// resumes, whatever BuyItem did.
    /// </summary>
    public void SwordChanceOptions(int x)
    {
        switch (x)
        {
            case 0:
                reward2();
                break;
            case 1:
                ShopScript.BuyItem(PlayerPrefs.GetInt("currentitem"));
                UpdateSCTexts();
                SwordChancePanel.SetActive(false);
                ShopScript.ShopMessagePanel.SetActive(false);
                Resume2();
                break;
            case 2:
                // Giving up the sword locks that slot again and clears the equipped flag.
                // SwordsManager then falls back to fists, and the slot shows locked again.
                switch (PlayerPrefs.GetInt("currentitem"))
                {
                    case 0:
                        PlayerPrefs.SetInt("item0unlocked", 0);
                        PlayerPrefs.SetInt("Sword?", 0);
                        SwordsManager();
                    break;
                    case 1:
                        PlayerPrefs.SetInt("item1unlocked", 0);
                        PlayerPrefs.SetInt("Sword?", 0);
                        SwordsManager();
                        break;
                    case 2:
                        PlayerPrefs.SetInt("item2unlocked", 0);
                        PlayerPrefs.SetInt("Sword?", 0);
                        SwordsManager();
                        break;
                    case 3:
                        PlayerPrefs.SetInt("item3unlocked", 0);
                        PlayerPrefs.SetInt("Sword?", 0);
                        SwordsManager();
                        break;
                    case 4:
                        PlayerPrefs.SetInt("item4unlocked", 0);
                        PlayerPrefs.SetInt("Sword?", 0);
                        SwordsManager();
                        break;
                    case 5:
                        PlayerPrefs.SetInt("item5unlocked", 0);
                        PlayerPrefs.SetInt("Sword?", 0);
                        SwordsManager();
                        break;
                    case 6:
                        PlayerPrefs.SetInt("item6unlocked", 0);
                        PlayerPrefs.SetInt("Sword?", 0);
                        SwordsManager();
                        break;
                    case 7:
                        PlayerPrefs.SetInt("item7unlocked", 0);
                        PlayerPrefs.SetInt("Sword?", 0);
                        SwordsManager();
                        break;
                    case 8:
                        PlayerPrefs.SetInt("item8unlocked", 0);
                        PlayerPrefs.SetInt("Sword?", 0);
                        SwordsManager();
                        break;
                    case 9:
                        PlayerPrefs.SetInt("item9unlocked", 0);
                        PlayerPrefs.SetInt("Sword?", 0);
                        SwordsManager();
                        break;
                    case 10:
                        PlayerPrefs.SetInt("item10unlocked", 0);
                        PlayerPrefs.SetInt("Sword?", 0);
                        SwordsManager();
                        break;
                    case 11:
                        PlayerPrefs.SetInt("item11unlocked", 0);
                        PlayerPrefs.SetInt("Sword?", 0);
                        SwordsManager();
                        break;
                }
                // The lock overlays are refreshed after the slot was relocked. The panel then
                // closes and time resumes.
                SwordAvailabilityChecker();
             
                SwordChancePanel.SetActive(false);
                Resume2();
                break;
        }
    }

    /// <summary>
    /// Per hit: a sword already at 0 or below opens the sword chance panel for its slot; otherwise
    /// its health drops by SwordDamageReduction[x] and the bar updates. Each case differs only in
    /// slot and key. Health 0.1 with a reduction of 0.25 becomes -0.15. The bar shows empty because
    /// Image fill is clamped to 0..1, and the next hit opens the panel.
    /// </summary>
    private void SwordHealthManager(int x)
    {
        switch (x)
        {
            case 0:
                if (PlayerPrefs.GetFloat("item0health") <= 0)
                {
                    PlayerPrefs.SetInt("currentitem", 0);
                    SwordChance();
                }
                else
                {
                    PlayerPrefs.SetFloat("item0health", PlayerPrefs.GetFloat("item0health") - SwordDamageReduction[x]);
                    SwordHealthFill.fillAmount = PlayerPrefs.GetFloat("item0health");
                }
                break;
            case 1:
                if (PlayerPrefs.GetFloat("item1health") <= 0)
                {
                    PlayerPrefs.SetInt("currentitem", 1);
                    SwordChance();
                }
                else
                {
                    PlayerPrefs.SetFloat("item1health", PlayerPrefs.GetFloat("item1health") - SwordDamageReduction[x]);
                    SwordHealthFill.fillAmount = PlayerPrefs.GetFloat("item1health");
                }
                break;
            case 2:
                if (PlayerPrefs.GetFloat("item2health") <= 0)
                {
                    PlayerPrefs.SetInt("currentitem", 2);
                    SwordChance();
                }
                else
                {
                    PlayerPrefs.SetFloat("item2health", PlayerPrefs.GetFloat("item2health") - SwordDamageReduction[x]);
                    SwordHealthFill.fillAmount = PlayerPrefs.GetFloat("item2health");
                }
                break;
            case 3:
                if (PlayerPrefs.GetFloat("item3health") <= 0)
                {
                    PlayerPrefs.SetInt("currentitem", 3);
                    SwordChance();
                }
                else
                {
                    PlayerPrefs.SetFloat("item3health", PlayerPrefs.GetFloat("item3health") - SwordDamageReduction[x]);
                    SwordHealthFill.fillAmount = PlayerPrefs.GetFloat("item3health");
                }
                break;
            case 4:
                if (PlayerPrefs.GetFloat("item4health") <= 0)
                {
                    PlayerPrefs.SetInt("currentitem", 4);
                    SwordChance();
                }
                else
                {
                    PlayerPrefs.SetFloat("item4health", PlayerPrefs.GetFloat("item4health") - SwordDamageReduction[x]);
                    SwordHealthFill.fillAmount = PlayerPrefs.GetFloat("item4health");
                }
                break;
            case 5:
                if (PlayerPrefs.GetFloat("item5health") <= 0)
                {
                    PlayerPrefs.SetInt("currentitem", 5);
                    SwordChance();
                }
                else
                {
                    PlayerPrefs.SetFloat("item5health", PlayerPrefs.GetFloat("item5health") - SwordDamageReduction[x]);
                    SwordHealthFill.fillAmount = PlayerPrefs.GetFloat("item5health");
                }
                break;
            case 6:
                if (PlayerPrefs.GetFloat("item6health") <= 0)
                {
                    PlayerPrefs.SetInt("currentitem", 6);
                    SwordChance();
                }
                else
                {
                    PlayerPrefs.SetFloat("item6health", PlayerPrefs.GetFloat("item6health") - SwordDamageReduction[x]);
                    SwordHealthFill.fillAmount = PlayerPrefs.GetFloat("item6health");
                }
                break;
            case 7:
                if (PlayerPrefs.GetFloat("item7health") <= 0)
                {
                    PlayerPrefs.SetInt("currentitem", 7);
                    SwordChance();
                }
                else
                {
                    PlayerPrefs.SetFloat("item7health", PlayerPrefs.GetFloat("item7health") - SwordDamageReduction[x]);
                    SwordHealthFill.fillAmount = PlayerPrefs.GetFloat("item7health");
                }
                break;
            case 8:
                if (PlayerPrefs.GetFloat("item8health") <= 0)
                {
                    PlayerPrefs.SetInt("currentitem", 8);
                    SwordChance();
                }
                else
                {
                    PlayerPrefs.SetFloat("item8health", PlayerPrefs.GetFloat("item8health") - SwordDamageReduction[x]);
                    SwordHealthFill.fillAmount = PlayerPrefs.GetFloat("item8health");
                }
                break;
            case 9:
                if (PlayerPrefs.GetFloat("item9health") <= 0)
                {
                    PlayerPrefs.SetInt("currentitem", 9);
                    SwordChance();
                }
                else
                {
                    PlayerPrefs.SetFloat("item9health", PlayerPrefs.GetFloat("item9health") - SwordDamageReduction[x]);
                    SwordHealthFill.fillAmount = PlayerPrefs.GetFloat("item9health");
                }
                break;
            case 10:
                if (PlayerPrefs.GetFloat("item10health") <= 0)
                {
                    PlayerPrefs.SetInt("currentitem", 10);
                    SwordChance();
                }
                else
                {
                    PlayerPrefs.SetFloat("item10health", PlayerPrefs.GetFloat("item10health") - SwordDamageReduction[x]);
                    SwordHealthFill.fillAmount = PlayerPrefs.GetFloat("item10health");
                }
                break;
            case 11:
                if (PlayerPrefs.GetFloat("item11health") <= 0)
                {
                    PlayerPrefs.SetInt("currentitem", 11);
                    SwordChance();
                }
                else
                {
                    PlayerPrefs.SetFloat("item11health", PlayerPrefs.GetFloat("item11health") - SwordDamageReduction[x]);
                    SwordHealthFill.fillAmount = PlayerPrefs.GetFloat("item11health");
                }
                break;
        }
    }
}
