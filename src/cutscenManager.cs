/*
 * Ends a cutscene: it marks the skip for UITextTypeWriter, hides the scene and cut object,
 * restores controls and spirel, loads the level, and sets isStopTime.
 */
using UnityEngine;

public class cutscenManager : MonoBehaviour
{
    public GameObject currentScene;

    [HideInInspector]
    public bool isSkip;

    public static cutscenManager instance;

    private void Awake()
    {
        instance = this;
    }

    public void cutSceneEnd()
    {
        isSkip = true;
        currentScene.SetActive(false);
        LevelsManager._instance.cutObj.SetActive(false);
        LevelsManager._instance.isControlsActive(true);
        GamePlayUI._instance.spirel.SetActive(true);
        LevelsManager._instance.loadLevel();
        GamePlaymanager._instance.isStopTime = true;
    }
}
