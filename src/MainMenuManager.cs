/*
 * Runs the main menu: panel switching, level selection, the exit prompt, ads and store links, and
 * async scene loading behind a progress bar. The chosen level is written to PlayerPrefs under
 * levelno, which the gameplay scene reads. Level locks are lifted according to totallevels, which
 * a completed level raises. On its first start in a run it reloads the MainMenu scene once,
 * guarded by a static flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MainMenuManager : MonoBehaviour
{
    public GameObject[] items;
    public GameObject[] lockImgs;
    public GameObject garagePanel;
    public GameObject mainMenuPanel;
    public GameObject levelSelectionPanel;
    public GameObject exitPanel;
    public int vCounter;
    public int totalVehicles;
    public GameObject scrollValue;
    /// <summary>
    /// Static so it survives scene reloads; it stops the MainMenu scene from reloading itself each
    /// time it starts.
    /// </summary>
    static bool isLoad = false;
    static Dictionary<string, int> kh;

    public GameObject loadingScreen;
    public Slider slider;
    public Text loadingText;

    void Start()
    {
        loadLevel();
        // Completing level 10 sets totallevels to 11, and capping it at 10 keeps unlockLevels
        // within ten lock images.
        if (PlayerPrefs.GetInt("totallevels", 0) >= 10)
        {
            PlayerPrefs.SetInt("totallevels", 10);
        }

        // One-shot flag: when set, level selection opens directly and the flag is cleared so a
        // later visit shows the main menu.
        if (PlayerPrefs.GetInt("levelselection") == 1)
        {
            levelSelectionPanel.SetActive(true);
            mainMenuPanel.SetActive(false);
            PlayerPrefs.SetInt("levelselection", 0);


        }
        scrollValue.GetComponent<Scrollbar>().value = 0;
        unlockLevels();


    }

    // Update is called once per frame
    void Update()
    {
        // The exit prompt and its ad appear only when the panel is not already open.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (!exitPanel.activeSelf)
            {
                exitPanel.SetActive(true);
                AdsNetwork.ShowNonIncentiveAd("unity");
                Debug.Log("unityad");
            }

        }
        // Holding the Menu key quits the application without asking.
        if (Input.GetKey(KeyCode.Menu))
        {
            Application.Quit();
        }

    }

    public void play()
    {
        levelSelectionPanel.SetActive(true);
        mainMenuPanel.SetActive(false);
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();
        }
        // The first Play in a run shows a Unity ad and sets AAMDA, and later plays show AdMob.
        // OnApplicationQuit clears the flag so the next run starts with Unity again.
        if (PlayerPrefs.GetInt("AAMDA") == 0)
        {
            AdsNetwork.ShowNonIncentiveAd("unity");
            PlayerPrefs.SetInt("AAMDA", 1);
        }
        else
        {
            AdsNetwork.ShowNonIncentiveAd("admob");
        }

    }

    public void moreAps()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();
        }
        Application.OpenURL(UserPreferences.moreAppsLink);

    }
    public void restore()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();
        }
        Debug.Log("restore");
    }
    public void removeAds()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();
        }
        Debug.Log("removeAds");
    }

    public void rateUS()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();
        }
        Application.OpenURL(UserPreferences.rateUsLink);
    }

    public void goToItems()
    {
        garagePanel.SetActive(true);
        mainMenuPanel.SetActive(false);
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();
        }
    }

    public void backItemSelection()
    {
        mainMenuPanel.SetActive(true);
        garagePanel.SetActive(false);
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();
        }
    }

    public void selectItem()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();
        }
        // Turning the panel off and back on runs the OnDisable and OnEnable of its components
        // again.
        levelSelectionPanel.SetActive(false);
        levelSelectionPanel.SetActive(true);
    }

    void unlockLevels()
    {
        // Hides the first totallevels lock images; with 0, none are hidden.
        int totLevel = PlayerPrefs.GetInt("totallevels", 0);
        for (int i = 0; i < totLevel; i++)
        {
            lockImgs[i].SetActive(false);
        }

    }

    GameObject previousHighlight;
    GameObject currentHighlight;

    public void currentLevelNo(GameObject button)
    {
        // Buttons whose first child is active are ignored. Otherwise the previous highlight (a
        // second child) is hidden and this button's highlight is shown, so only one stays lit.
        if (!button.transform.GetChild(0).gameObject.activeSelf)
        {
            if (previousHighlight != null)
            {
                previousHighlight.SetActive(false);
            }
            currentHighlight = button.transform.GetChild(1).gameObject;
            currentHighlight.SetActive(true);
            previousHighlight = currentHighlight;
            if (SoundManager.instance != null)
            {
                SoundManager.instance.playGenralButtonSound();
            }



            // The button's name picks the level; any name other than "1" to "10" leaves levelno
            // unchanged.
            switch (button.name)
            {
                case "1":
                    PlayerPrefs.SetInt("levelno", 1);
                    break;
                case "2":
                    PlayerPrefs.SetInt("levelno", 2);
                    break;
                case "3":
                    PlayerPrefs.SetInt("levelno", 3);
                    break;
                case "4":
                    PlayerPrefs.SetInt("levelno", 4);
                    break;
                case "5":
                    PlayerPrefs.SetInt("levelno", 5);
                    break;
                case "6":
                    PlayerPrefs.SetInt("levelno", 6);
                    break;
                case "7":
                    PlayerPrefs.SetInt("levelno", 7);
                    break;
                case "8":
                    PlayerPrefs.SetInt("levelno", 8);
                    break;
                case "9":
                    PlayerPrefs.SetInt("levelno", 9);
                    break;
                case "10":
                    PlayerPrefs.SetInt("levelno", 10);
                    break;

            }
        }

    }

    public void Next()
    {

        AdsNetwork.ShowNonIncentiveAd("chartboost");
        // A levelno of 0 means no level was ever picked, so level 1 is used. The else branch only
        // writes back the same value.
        if (PlayerPrefs.GetInt("levelno") == 0)
        {
            PlayerPrefs.SetInt("levelno", 1);
        }
        else
        {
            PlayerPrefs.SetInt("levelno", PlayerPrefs.GetInt("levelno"));
        }
        levelSelectionPanel.SetActive(false);
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();
        }
        loadLevelToNextScene();
    }


    public void backLevelSelection()
    {
        mainMenuPanel.SetActive(true);
        levelSelectionPanel.SetActive(false);
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();
        }
    }

    public void yes()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();
        }
        Application.Quit();
    }

    public void no()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();
        }
        exitPanel.SetActive(false);
    }
    public void gamesPromotion(string storeLink)
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();
        }
        Application.OpenURL(storeLink);
    }

    void OnApplicationQuit()
    {
        PlayerPrefs.SetInt("AAMDA", 0);
    }

    //loading
    public void loadLevel()
    {
        StartCoroutine(loadAsyncronously());
    }

    IEnumerator loadAsyncronously()
    {
        if (!isLoad)
        {
            AsyncOperation operation = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("MainMenu");

            loadingScreen.SetActive(true);
            while (!operation.isDone)
            {
                // Unity reports load progress only up to 0.9 until the scene activates, so the
                // value is rescaled: 0.45 becomes 0.5 and shows "50%".
                float progress = Mathf.Clamp01(operation.progress / 0.9f);
                slider.value = progress;
                int prog = (int)(progress * 100);
                loadingText.text = prog + "%";
                yield return null;
                // Set only after the first waited frame, so the reloaded scene's Start sees it and
                // skips the load.
                isLoad = true;
            }
        }
    }
    public void loadLevelToNextScene()
    {
        StartCoroutine(loadNextSceneAsyncronously());
    }
    /// <summary>
    /// This load has no guard, unlike the MainMenu load, so each call starts a new GamePlay load.
    /// </summary>
    IEnumerator loadNextSceneAsyncronously()
    {
        AsyncOperation operation = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("GamePlay");

        loadingScreen.SetActive(true);
        while (!operation.isDone)
        {
            float progress = Mathf.Clamp01(operation.progress / 0.9f);
            slider.value = progress;
            int prog = (int)(progress * 100);
            loadingText.text = prog + "%";
            yield return null;
        }
    }

}
