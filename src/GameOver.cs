/*
 * Shows the end-of-level result screen. It reads the "GameOver" PlayerPrefs string to pick the
 * crash, time-up, completed or skipped panel, may advance "UnlockedLevel", and adds this round's
 * "Earning" into "TotalEarning". Buttons play a click through the main camera's AudioSource, show
 * the loading panel, and then load the next level, the same level or the main menu. Unless
 * "Purchasing" is 1, level loads wait two seconds in a coroutine and, on Android, ask AdsHandler
 * to load an ad.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameOver : MonoBehaviour
{
    public GameObject crash, timeUp, levelComplete, levelSkipped, loading, nextButton, restart;

    int totalEarning;
    int levelpref;
    AudioSource source;
    public AudioClip clip;

    private void Awake()
    {
        // Read before any button can raise "Level", so a restart reloads the level that was just
        // played.
        levelpref = PlayerPrefs.GetInt("Level");
    }


    void Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        if (PlayerPrefs.GetString("GameOver") == "LevelCompleted")
        {
            // Unlocks only when the finished level is the highest unlocked one: UnlockedLevel 4
            // and Level 4 give 5, but replaying level 2 leaves it at 4.
            if (PlayerPrefs.GetInt("UnlockedLevel") == PlayerPrefs.GetInt("Level"))
            {
                PlayerPrefs.SetInt("UnlockedLevel", PlayerPrefs.GetInt("UnlockedLevel") + 1);

            }

            levelComplete.SetActive(true);
            // From level 10 up, the next button's animation is off and it cannot be clicked.
            if (PlayerPrefs.GetInt("Level") < 10)
            {
                nextButton.GetComponent<BubbleFast>().enabled = true;

                nextButton.GetComponent<Button>().interactable = true;
            }
            else
            {
                nextButton.GetComponent<BubbleFast>().enabled = false;

                nextButton.GetComponent<Button>().interactable = false;
            }

        }

        if (PlayerPrefs.GetString("GameOver") == "TimeUp")
        {
            restart.GetComponent<BubbleFast>().enabled = true;
            timeUp.SetActive(true);
        }

        if (PlayerPrefs.GetString("GameOver") == "LevelSkiped")
        {
            // A skip unlocks the next level only below level 10, while a completion unlocks it at
            // any level.
            if (PlayerPrefs.GetInt("Level") < 10)
            {
                if (PlayerPrefs.GetInt("UnlockedLevel") == PlayerPrefs.GetInt("Level"))
                {
                    PlayerPrefs.SetInt("UnlockedLevel", PlayerPrefs.GetInt("UnlockedLevel") + 1);
                }
                nextButton.GetComponent<BubbleFast>().enabled = true;

                nextButton.GetComponent<Button>().interactable = true;
            }
            else
            {
                nextButton.GetComponent<BubbleFast>().enabled = false;

                nextButton.GetComponent<Button>().interactable = false;
            }
            levelSkipped.SetActive(true);
        }

        if (PlayerPrefs.GetString("GameOver") == "Crash")
        {
            crash.SetActive(true);
            restart.GetComponent<BubbleFast>().enabled = true;
        }

        // ClickFun needs this, so no button may play a click before Start has run.
        source = Camera.main.GetComponent<AudioSource>();

        // Each Start of this scene adds the stored earning again, so 300 plus 50 stores 350.
        totalEarning = PlayerPrefs.GetInt("TotalEarning") + PlayerPrefs.GetInt("Earning");

        PlayerPrefs.SetInt("TotalEarning", totalEarning);
    }


    void Update()
    {
        // Escape goes straight to the main menu without showing the loading panel.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ClickFun();
            SceneManager.LoadSceneAsync("Main Menu");
        }
    }

    public void ClickFun()
    {
        source.PlayOneShot(clip, 1);
    }

    public void NextBtnFun()
    {
        ClickFun();
        loading.SetActive(true);
        // When "Purchasing" is 1, the scene loads at once with no delay or ad.
        if (PlayerPrefs.GetInt("Purchasing",0) == 1)
        {
            // Level is raised first so the scene name is built from the new value: Level 3 loads
            // "Level 4".
            PlayerPrefs.SetInt("Level", PlayerPrefs.GetInt("Level") + 1);
            SceneManager.LoadScene("Level " + PlayerPrefs.GetInt("Level"));
        }
        else
        {
            
            StartCoroutine(LoadAdsForNext());
        }
       // Set right away, even while the delayed load is still waiting.
       PlayerPrefs.SetInt("ShowRateUsPanel", 1);
    }

    public void RestartBtnFun()
    {
        ClickFun();
        loading.SetActive(true);
        if(PlayerPrefs.GetInt("Purchasing",0)==1)
        SceneManager.LoadSceneAsync("Level " + levelpref);
        else
        {
            StartCoroutine(LoadAds());
        }
    }

    public void HomeBtnFun()
    {
        ClickFun();
        loading.SetActive(true);
        SceneManager.LoadScene("Main Menu");
    }

    IEnumerator LoadAds()
    {
        // The loading panel stays visible for these two seconds before the load starts.
        yield return new WaitForSeconds(2.0f);

        SceneManager.LoadSceneAsync("Level " + levelpref);
      
        // The ad is requested after the scene load has begun, and only on Android.
        if(Application.platform == RuntimePlatform.Android)
        {
            AdsHandler.Instance.LoadAd();
        }
        StopCoroutine(LoadAds());
    }

 

    IEnumerator LoadAdsForNext()
    {
        yield return new WaitForSeconds(2.0f);
        // The same advance as the direct path in NextBtnFun, only done after the delay.
        PlayerPrefs.SetInt("Level", PlayerPrefs.GetInt("Level") + 1);
        SceneManager.LoadScene("Level " + PlayerPrefs.GetInt("Level"));
        if (Application.platform == RuntimePlatform.Android)
        {
            AdsHandler.Instance.LoadAd();
        }
        StopCoroutine(LoadAdsForNext());
    }
}
