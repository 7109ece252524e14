/*
 * Main-menu controller for a Unity scene: at startup it resets ad flags in PlayerPrefs, shows or
 * hides level locks from saved progress, and schedules timed ad calls. Button handlers play a
 * click sound, write the chosen quest into PlayerPrefs, start an asynchronous scene load and run
 * showProgress to animate a fill bar until the load is done. Progress, tutorial state, rewards and
 * purchases are all exchanged through PlayerPrefs keys.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MainMenuController : MonoBehaviour 
{

    [Space(3f)]
    [Header("Level Manager")]
    public GameObject[] LevelLocks;

    [Space(3f)]
    [Header("Loading")]
    public GameObject LoadingPanel;
    public Image ImageToFill;

    /// <summary>
    /// Assigned by LoadLevel or LoadSurvival before showProgress starts polling it.
    /// </summary>
    AsyncOperation LoadingProgress;
    /// <summary>
    /// Percentage shown on the bar, 0 to 100; it is never reset to 0 between loads.
    /// </summary>
    float counter;


    [Space(3f)]
    [Header("Sound")]
    public AudioSource Audio;
    public AudioClip Clip;

    [Space(3f)]
    [Header("Ads")]
    public GameObject RewardFailedPanel;
    public GameObject[] AdPanels;
    int Index = 0;

    [Space(3f)]
    [Header("Extra")]
    public Animator TutorialAnimator;
    public GameObject SurvivalLock;
    public GameObject StoryLock;
    // Use this for initialization
    void Start ()
    {
        // Clears the four ad flags on each menu start; ShowAd later sets adss_clear to 1 and
        // reward sets adss_rewardVideo to 1.
        PlayerPrefs.SetInt("adss_gameover", 0);
        PlayerPrefs.SetInt("adss_pause", 0);
        PlayerPrefs.SetInt("adss_clear", 0);
        PlayerPrefs.SetInt("adss_rewardVideo", 0);

        LevelLocksManager();
        TutorialManager();

        // Invoke and InvokeRepeating find methods by name, so renaming ShowAd or ShowMyAd silently
        // stops these calls.
        Invoke("ShowAd", 2f);
        InvokeRepeating("ShowMyAd", 4f, 8f);

    }
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    public void Rate()
    {
        ButtonClick();
        string URl = "com.Velnetra.AnimeHero.RPGFightingGames";
        Singleton<AppstoreHandler>.Instance.openAppInStore(URl);
    }

    void LevelLocksManager()
    {
        for (int i = 0; i < LevelLocks.Length; i++)
        {
            // With questscleared at 2, locks 0 to 2 are hidden and the rest shown; an unset key
            // reads as 0, so the first level is always open.
            if (i <= PlayerPrefs.GetInt("questscleared"))
            {
                LevelLocks[i].SetActive(false);
            }
            else
            {
                LevelLocks[i].SetActive(true);
            }
        }
    }

    void TutorialManager()
    {
        // Any value other than 1, including 0 for an unset key, starts the tutorial animation and
        // shows the story and survival locks.
        if (PlayerPrefs.GetInt("tutorial") != 1)
        {
            TutorialAnimator.enabled = true;
            StoryLock.SetActive(true);
            SurvivalLock.SetActive(true);
        }
    }
    public void LoadLevel(int x)
    {
        ButtonClick();
        // Even values from 0 to 8 load scene 2 and odd values from 1 to 9 load scene 3, each
        // saving x as questmainnew; values outside 0 to 10 only play the click.
        switch (x)
        {
            case 0:
                PlayerPrefs.SetInt("questmainnew", 0);
                LoadingPanel.SetActive(true);
                LoadingProgress = Application.LoadLevelAsync(2);
                StartCoroutine(showProgress());
                break;

            case 1:
                PlayerPrefs.SetInt("questmainnew", 1);
                LoadingPanel.SetActive(true);
                LoadingProgress = Application.LoadLevelAsync(3);
                StartCoroutine(showProgress());
                break;

            case 2:
                PlayerPrefs.SetInt("questmainnew", 2);
                LoadingPanel.SetActive(true);
                LoadingProgress = Application.LoadLevelAsync(2);
                StartCoroutine(showProgress());
                break;

            case 3:
                PlayerPrefs.SetInt("questmainnew", 3);
                LoadingPanel.SetActive(true);
                LoadingProgress = Application.LoadLevelAsync(3);
                StartCoroutine(showProgress());
                break;

            case 4:
                PlayerPrefs.SetInt("questmainnew", 4);
                LoadingPanel.SetActive(true);
                LoadingProgress = Application.LoadLevelAsync(2);
                StartCoroutine(showProgress());
                break;

            case 5:
                PlayerPrefs.SetInt("questmainnew", 5);
                LoadingPanel.SetActive(true);
                LoadingProgress = Application.LoadLevelAsync(3);
                StartCoroutine(showProgress());
                break;

            case 6:
                PlayerPrefs.SetInt("questmainnew", 6);
                LoadingPanel.SetActive(true);
                LoadingProgress = Application.LoadLevelAsync(2);
                StartCoroutine(showProgress());
                break;

            case 7:
                PlayerPrefs.SetInt("questmainnew", 7);
                LoadingPanel.SetActive(true);
                LoadingProgress = Application.LoadLevelAsync(3);
                StartCoroutine(showProgress());
                break;

            case 8:
                PlayerPrefs.SetInt("questmainnew", 8);
                LoadingPanel.SetActive(true);
                LoadingProgress = Application.LoadLevelAsync(2);
                StartCoroutine(showProgress());
                break;

            case 9:
                PlayerPrefs.SetInt("questmainnew", 9);
                LoadingPanel.SetActive(true);
                LoadingProgress = Application.LoadLevelAsync(3);
                StartCoroutine(showProgress());
                break;

            // Loads scene 4 and leaves questmainnew at whatever it held before.
            case 10:
                LoadingPanel.SetActive(true);
                LoadingProgress = Application.LoadLevelAsync(4);
                StartCoroutine(showProgress());
                break;
        }
    }

    public void LoadSurvival()
    {
        ButtonClick();
        LoadingPanel.SetActive(true);
        LoadingProgress = Application.LoadLevelAsync(1);
        StartCoroutine(showProgress());
    }
    IEnumerator showProgress()
    {
        while (!LoadingProgress.isDone)
        {
            // The bar is set before the step, so a frame shows the value from the previous step.
            // Fresh from 0 it takes about 120 frames to reach 60, about 400 more to reach 80, then
            // about 2000 frames to creep toward 100.
            ImageToFill.fillAmount = counter / 100;
            if (counter < 60)
            {
                counter += 0.5f;
            }
            else if (counter < 80)
            {
                counter += 0.05f;
            }
            else if (counter < 100)
            {
                counter += 0.01f;
            }
            yield return null;
        }
        // The fill is not updated after the loop, so the bar keeps its last value.
        counter = 100;
    }

    void ShowAd()
    {
        PlayerPrefs.SetInt("adss_clear", 1);
    }

    public void ButtonClick()
    {
        Audio.PlayOneShot(Clip, 0.7f);
    }

    void ShowMyAd()
    {
        // Integer Random.Range excludes the upper bound, so Index is a valid position when
        // AdPanels has elements; panels already shown are not turned off here.
        Index = Random.Range(0, AdPanels.Length);
        AdPanels[Index].SetActive(true);
    }

    public void reward()
    {
        // On any reachable network the reward flags are set at once; otherwise the failure panel
        // shows and closemessage hides it two seconds later.
        if (internetstatus() )
        {
            PlayerPrefs.SetInt("isswordhealth", 0);
            PlayerPrefs.SetInt("adss_rewardVideo", 1);
        }
        else
        {
            RewardFailedPanel.SetActive(true);
            Invoke("closemessage", 2f);
        }
    }

    void closemessage()
    {
        RewardFailedPanel.SetActive(false);
    }

    public static bool internetstatus()
    {
        // Wi-Fi and mobile data both count as reachable.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Writes fixed values: rareswords becomes 3 and items 9, 10 and 11 are marked unlocked.
    /// </summary>
    public void SwordsIAP()
    {
        PlayerPrefs.SetInt("rareswords", 3);
        PlayerPrefs.SetInt("item9unlocked", 1);
        PlayerPrefs.SetInt("item10unlocked", 1);
        PlayerPrefs.SetInt("item11unlocked", 1);
    }
}
