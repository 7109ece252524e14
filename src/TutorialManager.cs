/*
 * Runs a tutorial as a chain of cutscenes. Start tops up the saved cash and plays the first
 * cutscene one second later. Each public end handler, when called, hides its indicator and the
 * cutscene panel and plays the next cutscene. The first three handlers also stop the current
 * cutscene.
 */
using UnityEngine;
using CinemaDirector;
using Invector;

public class TutorialManager : MonoBehaviour
{
    [Space(3)]
    [Header("Controllers")]
    public PlayerController PlayTemp;
    public v_AIMotor AITemp;

    [Space(3)]
    [Header("Cutscenes")]
    public Cutscene Cutscene1;
    public Cutscene Cutscene2;
    public Cutscene Cutscene3;
    public Cutscene Cutscene4;
    public Cutscene Cutscene5;
    public Cutscene Cutscene6;
    public Cutscene Cutscene7;

    [Space(3)]
    [Header("Objects")]
    public GameObject Shopkeeper;
    public GameObject ShopkeeperTalkPanel;
    public GameObject CutscenePanel;
    public GameObject JoystickIndicator;
    public GameObject AttackIndicator;
    public GameObject SPAttackIndicator;
    public GameObject PlayerIconIndicator;

    /// <summary>
    /// Each flag starts at 1 and drops to 0 once its handler has run, so the first three end
    /// handlers act only on their first call.
    /// </summary>
    int Cutscene1Check = 1;
    int Cutscene2Check = 1;
    int Cutscene3Check = 1;

    void Start()
    {
        // A missing key reads as 0. A balance under 500 gains 500, so 120 becomes 620, while 500
        // or more is left as it is.
        if(PlayerPrefs.GetInt("playercash") < 500)
        {
            PlayerPrefs.SetInt("playercash", PlayerPrefs.GetInt("playercash") + 500);
        }
        // The method is named by string, so renaming StartCutscenes silently stops this delayed
        // call.
        Invoke("StartCutscenes", 1f);
    }

    void Update()
    {

    }

    void StartCutscenes()
    {
        Cutscene1.Play();
    }

    public void Cutscene1End()
    {
        if(Cutscene1Check == 1)
        {
            Cutscene1.Stop();
            JoystickIndicator.SetActive(false);
            CutscenePanel.SetActive(false);
            Cutscene2.Play();
            Cutscene1Check--;
        }
    }

    public void Cutscene2End()
    {
        if(Cutscene2Check == 1)
        {
            Cutscene2.Stop();
            AttackIndicator.SetActive(false);
            CutscenePanel.SetActive(false);
            Cutscene3.Play();
            Cutscene2Check--;
        }
    }

    public void Cutscene3End()
    {
        if(Cutscene3Check == 1)
        {
            Cutscene3.Stop();
            SPAttackIndicator.SetActive(false);
            CutscenePanel.SetActive(false);
            Cutscene4.Play();
            Cutscene3Check--;
        }
    }

    public void Cutscene4End()
    {
        // Any saved unlock among item0 to item11 starts the fifth cutscene; break stops after the
        // first match, and with none unlocked nothing happens.
        for(int i = 0; i < 12; i++)
        {
            if ( PlayerPrefs.GetInt("item" + i + "unlocked") == 1)
            {
                Shopkeeper.SetActive(false);
                ShopkeeperTalkPanel.SetActive(false);
                CutscenePanel.SetActive(false);
                Cutscene5.Play();
                break;
            }
        }
    }

    public void Cutscene5End()
    {
        // There is no break, so Cutscene6.Play runs once for each active sword.
        for(int i = 0; i < PlayTemp.Swords.Length; i ++)
        {
            if (PlayTemp.Swords[i].activeSelf)
            {
                PlayerIconIndicator.SetActive(false);
                CutscenePanel.SetActive(false);
                Cutscene6.Play();
            }
        }
    }

    public void PlayCutscene7()
    {
        Cutscene6.Stop();
        Cutscene7.Play();
    }

    public void EnemyKilled()
    {
        PlayTemp.PlayerIsAlive();
    }

    public void ChangeTagTutorial()
    {
        AITemp.tagsToDetect[0] = "Player";
    }

}
