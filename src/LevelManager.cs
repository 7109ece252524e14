/*
 * Tracks level progress. Each EnemyKilled call raises a counter, and when it equals NumbofEnemies
 * the level either schedules the boss to appear or switches the NPC animators and schedules
 * CallLevelClear, which reports to PlayerTemp. Coin pickups refresh the loot counter text. Talking
 * to the NPC plays a cutscene and blocks joystick input for a timed span.
 */
using UnityEngine;
using UnityEngine.UI;
using CinemaDirector;

public class LevelManager : MonoBehaviour
{

    [Space(3)]
    [Header("Level Objects")]
    public PlayerController PlayerTemp;
    public Cutscene NPCTask;
    public GameObject NPCExclamationMark;
    public GameObject LevelTalkButton;
    public Image Joystick;
    public GameObject ButtonsCover;

    [Space(3)]
    [Header("Level Controller")]
    public GameObject LevelStuffToTurnOn;
    /// <summary>
    /// Killnumb only rises, and progress fires only when it equals NumbofEnemies exactly, so kills
    /// past that count do nothing more.
    /// </summary>
    private int Killnumb;
    public int NumbofEnemies;

    public bool IsBossLevel;
    public GameObject Boss;

    public bool IsBossCutscene;
    public Cutscene BossCutscene;
    
    public bool IsNPCAnimChange;
    public Animator[] NPCAnimChange;

    public bool IsLootMission;
    public GameObject LootUI;
    public Text LootText;
    public int TotalCoinsNumb;
    [HideInInspector]
    public int CurrentCoinsNumb;



    // Start is called before the first frame update
    void Start()
    {
        if (IsLootMission)
        {
            ShowLootUI();
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ShowLootUI()
    {
        if (!LootUI.activeSelf)
        {
            LootUI.SetActive(true);
        }
        // With 3 of 10 coins collected, this reads "Loot Found: 3/10".
        LootText.text = "Loot Found: " + CurrentCoinsNumb.ToString() + "/" + TotalCoinsNumb; 
    }

    public void InteractWithNPC()
    {
        NPCTask.Play();
        LevelStuffToTurnOn.SetActive(true);
        DisableJoystick(12);
        NPCExclamationMark.SetActive(false);
        LevelTalkButton.SetActive(false);
    }

    public void DisableJoystick(float x)
    {
        Joystick.raycastTarget = false;
        ButtonsCover.SetActive(true);

        // EnableJoystick runs by name after x seconds and undoes both steps; InteractWithNPC
        // passes 12.
        Invoke("EnableJoystick", x);
    }

    public void EnableJoystick()
    {
        Joystick.raycastTarget = true;
        ButtonsCover.SetActive(false);
    }

    public void EnemyKilled()
    {
        Killnumb += 1;
        if (Killnumb == NumbofEnemies)
        {
            if (IsBossLevel)
            {
                // The boss appears 3 seconds later, while the level-clear path waits 2 seconds.
                Invoke("MakeBossAppear", 3);
            }
            else
            {
                if (IsNPCAnimChange)
                {
                    for (int i = 0; i < NPCAnimChange.Length; i++)
                    {
                        NPCAnimChange[i].SetInteger("IsIdle", 1);
                    }
                }
                Invoke("CallLevelClear", 2);
            }

        }
    }

    void MakeBossAppear()
    {
        if (IsBossCutscene)
        {
            BossCutscene.Play();
        }
        Boss.SetActive(true);
    }

    public void BossKilled()
    {
        // Level clear follows one second after the boss dies.
        Invoke("CallLevelClear", 1);
    }

    void CallLevelClear()
    {
        PlayerTemp.PlayerIsAlive();
    }


}
