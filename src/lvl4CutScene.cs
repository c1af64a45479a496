/*
 * bigBang shows the Bang object. cutSceneEnd hides the scene, restores controls and loads the
 * level without setting any skip flag.
 */
using UnityEngine;

public class lvl4CutScene : MonoBehaviour
{
    public GameObject currentScene;
    public GameObject Bang;

    public void cutSceneEnd()
    {
        currentScene.SetActive(false);
        LevelsManager._instance.isControlsActive(true);
        LevelsManager._instance.loadLevel();
    }
    
    public void bigBang()
    {
        Bang.SetActive(true);
    }
}
