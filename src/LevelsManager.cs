/*
 * Sets up the selected level in the gameplay scene. Start reads the level number from PlayerPrefs
 * and builds levels 6, 8, 9 and 10 at once. Every other level first enables its cutscene, and half
 * a second later the player controls are hidden. loadLevel activates the level object, moves
 * GamePlaymanager's character to the spawn point, sets the player's health and sets the enemy
 * limit that GamePlaymanager.checkEnemyTotalDeath compares its kill count against. cutFlag records
 * that a cutscene ran, and while it is set the objective popup is not shown.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LevelsManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake so GamePlaymanager can reach the kill counter and the spawn points.
    /// </summary>
    public static LevelsManager _instance;
    /// <summary>
    /// levels, characterSpawnPoint and cutscens are indexed by level number minus one, so levels 1
    /// to 10 need ten entries in each.
    /// </summary>
    public GameObject[] levels;
    public GameObject[] characterSpawnPoint;
    /// <summary>
    /// The number of kills that completes the level, set for each level in loadLevel.
    /// </summary>
    public int enemyLimit;
    public GameObject[] playerControls;
    /// <summary>
    /// Raised by one in GamePlaymanager.checkEnemyTotalDeath for each kill report.
    /// </summary>
    public int enemyDeathCounter;
    public int companionDeathCounter;
    bl_MiniMapItem[] miniMapItems;
    public Text limitText;
    public int levelNo;
    public GameObject[] cutscens;
    public GameObject skipCutSceneButton;
    public GameObject cutObj;
    /// <summary>
    /// True once loadCutScene has run; while it is set, loadLevel skips GamePlayUI.showObjective.
    /// </summary>
    public bool cutFlag;
    void Awake()
    {
        _instance = this;
    }

    void Start()
    {
        levelNo = PlayerPrefs.GetInt("levelno");


        // For the other levels only the cutscene starts here, and the level itself is built only
        // when loadLevel runs.
        if (levelNo == 6 || levelNo == 8 || levelNo == 9 || levelNo == 10)
        {
            loadLevel();
        }
        else
        {
            loadCutScene();
            // The player controls are hidden half a second after the cutscene starts;
            // isControlsActive(true) shows them again.
            StartCoroutine(setFalse());
        }
    }


    /// <summary>
    /// Every case takes the same steps with different numbers. The enemy limit and health per level
    /// are: 1 has 1 enemy and keeps the controller's own health, 2 has 2 and 150, 3 has 3 and 170,
    /// 4 has 4 and 200, 5 has 5 and 250, 6 has 4 and 200, 7 has 5 and 300, 8 has 6 and 270, and 9
    /// and 10 have 6 and 300. A level number outside 1 to 10 matches no case and only hides the
    /// skip button.
    /// </summary>
    public void loadLevel()
    {
        // Hidden because the level is starting now, whether or not a cutscene ran.
        skipCutSceneButton.SetActive(false);
        switch (PlayerPrefs.GetInt("levelno"))
        {
            case 1:
                {
                    enemyLimit = 1;
                    levels[0].SetActive(true);

                    GamePlaymanager._instance.character.transform.position = characterSpawnPoint[0].transform.position;

                    // Shows only the limit followed by a slash; the kill count itself is written
                    // to GamePlaymanager.deadEnemy.
                    limitText.text = (enemyLimit) + "/";
                    if (!cutFlag)
                    {
                        GamePlayUI._instance.showObjective();
                    }
                    break;
                }
            case 2:
                {
                    enemyLimit = 2;

                    GamePlaymanager._instance.character.transform.position = characterSpawnPoint[1].transform.position;
                    // Maximum and current health are both set, so the player starts the level at
                    // full health.
                    GamePlaymanager._instance.character.GetComponent<Invector.vCharacterController.vThirdPersonController>().maxHealth = 150;
                    GamePlaymanager._instance.character.GetComponent<Invector.vCharacterController.vThirdPersonController>().currentHealth = 150;

                    levels[1].SetActive(true);

                    limitText.text = (enemyLimit) + "/";
                    if (!cutFlag)
                    {
                        GamePlayUI._instance.showObjective();
                    }
                    break;
                }
            case 3:
                {
                    enemyLimit = 3;

                    levels[2].SetActive(true);

                    GamePlaymanager._instance.character.transform.position = characterSpawnPoint[2].transform.position;
                    GamePlaymanager._instance.character.GetComponent<Invector.vCharacterController.vThirdPersonController>().maxHealth = 170;
                    GamePlaymanager._instance.character.GetComponent<Invector.vCharacterController.vThirdPersonController>().currentHealth = 170;

                    limitText.text = (enemyLimit) + "/";
                    if (!cutFlag)
                    {
                        GamePlayUI._instance.showObjective();
                    }
                    break;
                }
            case 4:
                {

                    enemyLimit = 4;

                    GamePlaymanager._instance.character.transform.position = characterSpawnPoint[3].transform.position;
                    GamePlaymanager._instance.character.GetComponent<Invector.vCharacterController.vThirdPersonController>().maxHealth = 200;
                    GamePlaymanager._instance.character.GetComponent<Invector.vCharacterController.vThirdPersonController>().currentHealth = 200;

                    levels[3].SetActive(true);

                    limitText.text = (enemyLimit) + "/";
                    if (!cutFlag)
                    {
                        GamePlayUI._instance.showObjective();
                    }
                    break;
                }
            case 5:
                {

                    enemyLimit = 5;

                    GamePlaymanager._instance.character.transform.position = characterSpawnPoint[4].transform.position;
                    GamePlaymanager._instance.character.GetComponent<Invector.vCharacterController.vThirdPersonController>().maxHealth = 250;
                    GamePlaymanager._instance.character.GetComponent<Invector.vCharacterController.vThirdPersonController>().currentHealth = 250;

                    // In this case the objective check comes before the level object is activated,
                    // unlike in the other cases.
                    if (!cutFlag)
                    {
                        GamePlayUI._instance.showObjective();
                    }
                    levels[4].SetActive(true);

                    limitText.text = (enemyLimit) + "/";
                    break;
                }
            case 6:
                {
                    enemyLimit = 4;

                    GamePlaymanager._instance.character.GetComponent<Invector.vCharacterController.vThirdPersonController>().maxHealth = 200;
                    GamePlaymanager._instance.character.GetComponent<Invector.vCharacterController.vThirdPersonController>().currentHealth = 200;
                    levels[5].SetActive(true);

                    GamePlaymanager._instance.character.transform.position = characterSpawnPoint[5].transform.position;
                    if (!cutFlag)
                    {
                        GamePlayUI._instance.showObjective();
                    }

                    limitText.text = (enemyLimit) + "/";
                    break;
                }
            case 7:
                {
                    enemyLimit = 5;
                    levels[6].SetActive(true);
                    GamePlaymanager._instance.character.transform.position = characterSpawnPoint[6].transform.position;
                    GamePlaymanager._instance.character.GetComponent<Invector.vCharacterController.vThirdPersonController>().maxHealth = 300;
                    GamePlaymanager._instance.character.GetComponent<Invector.vCharacterController.vThirdPersonController>().currentHealth = 300;

                    if (!cutFlag)
                    {
                        GamePlayUI._instance.showObjective();
                    }
                    limitText.text = (enemyLimit) + "/";

                    break;
                }
            case 8:
                {
                    enemyLimit = 6;
                    levels[7].SetActive(true);
                    GamePlaymanager._instance.character.transform.position = characterSpawnPoint[7].transform.position;
                    GamePlaymanager._instance.character.GetComponent<Invector.vCharacterController.vThirdPersonController>().maxHealth = 270;
                    GamePlaymanager._instance.character.GetComponent<Invector.vCharacterController.vThirdPersonController>().currentHealth = 270;
                    if (!cutFlag)
                    {
                        GamePlayUI._instance.showObjective();
                    }
                    limitText.text = (enemyLimit) + "/";
                    break;
                }
            case 9:
                {
                    {
                        // The extra nested block changes nothing, and the break inside it still
                        // leaves the switch.
                        enemyLimit = 6;
                        GamePlaymanager._instance.character.transform.position = characterSpawnPoint[8].transform.position;
                        GamePlaymanager._instance.character.GetComponent<Invector.vCharacterController.vThirdPersonController>().maxHealth = 300;
                        GamePlaymanager._instance.character.GetComponent<Invector.vCharacterController.vThirdPersonController>().currentHealth = 300;

                        levels[8].SetActive(true);

                        limitText.text = (enemyLimit) + "/";
                        if (!cutFlag)
                        {
                            GamePlayUI._instance.showObjective();
                        }
                        break;
                    }
                }
            case 10:
                {
                    enemyLimit = 6;
                    GamePlaymanager._instance.character.transform.position = characterSpawnPoint[9].transform.position;
                    GamePlaymanager._instance.character.GetComponent<Invector.vCharacterController.vThirdPersonController>().maxHealth = 300;
                    GamePlaymanager._instance.character.GetComponent<Invector.vCharacterController.vThirdPersonController>().currentHealth = 300;
                    levels[9].SetActive(true);

                    limitText.text = (enemyLimit) + "/";
                    if (!cutFlag)
                    {
                        GamePlayUI._instance.showObjective();
                    }
                    break;
                }

        }

    }

    IEnumerator setFalse()
    {
        yield return new WaitForSeconds(0.5f);
        isControlsActive(false);
    }

    /// <summary>
    /// Shows the skip button and sets cutFlag before the switch. Each case enables the cutscene at
    /// index level minus one together with the shared cutObj.
    /// </summary>
    public void loadCutScene()
    {
        skipCutSceneButton.SetActive(true);
        cutFlag = true;
        switch (PlayerPrefs.GetInt("levelno"))
        {
            case 1:
                {
                    cutscens[0].SetActive(true);
                    cutObj.SetActive(true);
                    break;
                }
            case 2:
                {
                    cutscens[1].SetActive(true);
                    cutObj.SetActive(true); break;
                }
            case 3:
                {
                    cutscens[2].SetActive(true); cutObj.SetActive(true); break;
                }
            case 4:
                {
                    cutscens[3].SetActive(true);
                    cutObj.SetActive(true);
                    break;
                }
            case 5:
                {
                    cutscens[4].SetActive(true); cutObj.SetActive(true); break;
                }
            // Level 6 has no cutscene. Start never routes it here, but if this were called for it,
            // the skip button and cutFlag would still be set.
            case 6:
                break;
            case 7:
                {
                    cutscens[6].SetActive(true); cutObj.SetActive(true); break;
                }
            case 8:
                {
                    cutscens[7].SetActive(true);
                    cutObj.SetActive(true);
                    break;
                }
            case 9:
                {
                    cutscens[8].SetActive(true);
                    cutObj.SetActive(true);
                    break;
                }
            case 10: cutscens[9].SetActive(true); cutObj.SetActive(true); break;
        }
    }

    /// <summary>
    /// Empty slots in the array are skipped, so entries may be left unassigned.
    /// </summary>
    public void isControlsActive(bool flag)
    {
        for (int i = 0; i < playerControls.Length; i++)
        {
            if (playerControls[i] != null)
            {
                playerControls[i].SetActive(flag);
            }
        }

    }
}
