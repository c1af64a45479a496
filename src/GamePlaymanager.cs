/*
 * Runs one gameplay round. It reads the chosen level from PlayerPrefs, loads that level's time
 * limit and counts it down once a second, and fails the round when the limit runs out. Kill
 * reports raise the counter kept on LevelsManager, and the round is won when that counter reaches
 * the level's enemy limit. Both endings stop the countdown, hide the timer, pause button and
 * minimap, freeze time with a near-zero scale and show an ad a moment later.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using UnityStandardAssets.CrossPlatformInput;
using Invector.vCharacterController;

public class GamePlaymanager : MonoBehaviour
{
    public GameObject character;
    public GameObject minimapTarget;

    /// <summary>
    /// Assigned in Awake so that other scripts' Start methods, such as LevelsManager.loadLevel
    /// placing the character, can already reach this object.
    /// </summary>
    public static GamePlaymanager _instance = null;
    public GameObject target;
    public float atkTime;
    public Text deadEnemy;

    //...timer
    int selectedLevel;
    public float minutes;
    public float seconds;
    public Text Timer;
    /// <summary>
    /// The countdown only advances while this is true, and both level endings clear it.
    /// </summary>
    public bool isStopTime;

    public AudioSource dieSound;
    public AudioSource shieldThroughSound;
    public AudioSource RopeThroughSound;

    //...lockon cmaera
    public static bool isLockTarget;
    public GameObject currentEnemy;
    public GameObject prevEnemy;

    void Awake()
    {
        _instance = this;

        // The level is read in Awake so the timer values are set before Start begins ticking.
        selectedLevel = PlayerPrefs.GetInt("levelno");
        setTimer();
    }
    void Start()
    {
        InvokeRepeating("timerFunction", 0f, 1f);
    }

    void Update()
    {
    }

    public void lockCmaera()
    {

        // Requests a lock when lock-on is off, or when it is on and customLocking has moved to a
        // different enemy; locking again on the same enemy changes nothing.
        if (!vLockOn.instance.isLockingOn)
        {
            isLockTarget = true;
        }
        else if (vLockOn.instance.isLockingOn && currentEnemy != prevEnemy)
        {
            isLockTarget = true;
        }


    }
    public void customLocking(GameObject obj)
    {
        // The old current enemy becomes the previous one before the new one is stored, and
        // lockCmaera compares these two.
        prevEnemy = currentEnemy;
        currentEnemy = obj;
    }
    //...................function for timer

    void timerFunction()
    {
        // Seconds drop before they are shown, and at zero with minutes left they wrap to 60 on the
        // same tick. From 1:2 the ticks show 1:1, then 1:0 (minutes become 0 and seconds 60), then
        // 0:59 down to 0:0, which calls levelFail.
        if (isStopTime)
        {
            seconds = seconds - 1;
            Timer.text = minutes.ToString() + ":" + seconds.ToString();
            if (seconds == 0 && minutes > 0)
            {
                minutes--;
                seconds = 60;

            }
            if (minutes == 0 && seconds == 0)
            {
                levelFail();
            }
        }

    }

    //...............function for set timer
    void setTimer()
    {

        // Levels outside 1 to 10 keep the inspector values for minutes and seconds.
        if (selectedLevel == 1)
        {
            minutes = Constant.minLevel1;
            seconds = Constant.secLevel1;
        }
        else if (selectedLevel == 2)
        {
            minutes = Constant.minLevel2;
            seconds = Constant.secLevel2;
        }
        else if (selectedLevel == 3)
        {
            minutes = Constant.minLevel3;
            seconds = Constant.secLevel3;
        }
        else if (selectedLevel == 4)
        {
            minutes = Constant.minLevel4;
            seconds = Constant.secLevel4;
        }
        else if (selectedLevel == 5)
        {
            minutes = Constant.minLevel5;
            seconds = Constant.secLevel5;
        }
        else if (selectedLevel == 6)
        {
            minutes = Constant.minLevel6;
            seconds = Constant.secLevel6;
        }
        else if (selectedLevel == 7)
        {
            minutes = Constant.minLevel7;
            seconds = Constant.secLevel7;
        }
        else if (selectedLevel == 8)
        {
            minutes = Constant.minLevel8;
            seconds = Constant.secLevel8;
        }
        else if (selectedLevel == 9)
        {
            minutes = Constant.minLevel9;
            seconds = Constant.secLevel9;
        }
        else if (selectedLevel == 10)
        {
            minutes = Constant.minLevel10;
            seconds = Constant.secLevel10;
        }
    }
    //...................FUNCTION FOR LEVEL FAILLURE
    public void levelFail()
    {
        if (!GamePlayUI._instance.failPanel.activeSelf)
        {
            Debug.Log("fail");
            GamePlayUI._instance.failPanel.SetActive(true);

            // A near-zero time scale freezes gameplay while keeping time nonzero. Invoke runs on
            // scaled time, so its delay is scaled down to last 3 real seconds.
            Time.timeScale = 0.000001f;
            GamePlayUI._instance.timerPanal.SetActive(false);
            GamePlayUI._instance.pauseBtn.SetActive(false);
            minimapTarget.SetActive(false);
            isStopTime = false;
            Invoke("levelEndDelay", 3f * Time.timeScale);
        }
    }

    //...................FUNCTION FOR LEVEL COMPLETE
    public void levelCompletee()
    {
        isStopTime = false;
        GamePlayUI._instance.pauseBtn.SetActive(false);
        GamePlayUI._instance.timerPanal.SetActive(false);
        minimapTarget.SetActive(false);
        StartCoroutine("levelComplete");
    }


    /// <summary>
    /// Waits 2.5 seconds at normal speed so the last kill can play out, and only then freezes the
    /// game.
    /// </summary>
    IEnumerator levelComplete()
    {
        yield return new WaitForSeconds(2.5f);
        Time.timeScale = 0.000001f;
        if (PlayerPrefs.GetInt("levelno") == 1 || PlayerPrefs.GetInt("levelno") == 4)
        {
            GamePlayUI._instance.rateUsPanel.SetActive(true);
        }
        if (!GamePlayUI._instance.successPanel.activeSelf)
        {
            Debug.Log("complete");
            GamePlayUI._instance.successPanel.SetActive(true);
            int no = PlayerPrefs.GetInt("levelno");
            no++;
            PlayerPrefs.SetInt("levelno", no);
            // Progress only grows: totallevels is raised to the next level number and is never
            // lowered on a replay. After level 10 it becomes 11, and MainMenuManager caps that
            // back to 10.
            int totlevels = PlayerPrefs.GetInt("totallevels");
            if (totlevels < no)
            {
                totlevels = no;
                PlayerPrefs.SetInt("totallevels", totlevels);
            }
            Invoke("levelEndDelay", 3f * Time.timeScale);
        }

    }

    //...............DELAY FOR LEVEL ENDING
    void levelEndDelay()
    {
        // The active fail panel tells which ending led here and so picks the ad network; the time
        // scale is set again afterwards to keep the game frozen.
        if (GamePlayUI._instance.failPanel.activeSelf) //for admob
        {
            AdsNetwork.ShowNonIncentiveAd("admob");
        }
        else //for unity ad
        {
            AdsNetwork.ShowNonIncentiveAd("unity");
        }
        Time.timeScale = 0.000001f;
    }

    public void checkEnemyTotalDeath()
    {
        // The count lives on LevelsManager. Completion fires on the kill that makes it equal the
        // enemy limit set in loadLevel.
        LevelsManager._instance.enemyDeathCounter++;
        deadEnemy.text = LevelsManager._instance.enemyDeathCounter.ToString();
        if (LevelsManager._instance.enemyLimit == LevelsManager._instance.enemyDeathCounter)
        {
            levelCompletee();
        }

    }

    IEnumerator lvl6CutScene()
    {
        yield return new WaitForSeconds(3f);
        // Three seconds after it starts, moves the character to the first spawn point.
        character.transform.position = LevelsManager._instance.characterSpawnPoint[0].transform.position;
    }




}
