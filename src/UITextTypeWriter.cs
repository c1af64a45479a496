/*
 * Types out a mission briefing one character at a time. On Start it picks the text for the saved
 * level number, stores it, clears the Text and starts PlayText. PlayText adds a character every
 * 0.1 seconds with a typewriter sound, then hides the level's cut object if the cutscene was
 * skipped.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UITextTypeWriter : MonoBehaviour
{
    Text txt;

    string story;

    void Start()
    {
        assigCurrentLevelText();
    }

    void assigCurrentLevelText()
    {
        txt = GetComponent<Text>();

        // Values outside 1 to 10 match no case, including 0, which GetInt returns when the key is
        // unset. The Text's existing content is then typed instead.
        switch (PlayerPrefs.GetInt("levelno"))
        {
            case 1:
                txt.text =
                    "Police can't control this gangster.You have to stop him.";
                break;

            case 2:
                txt.text =
                    "Two bad boys spreading Voilence in the Streets. Kill them";
                break;

            case 3:
                txt.text =
                    "Some gangsters kidnaped a girl on the Roof. climb the Roof and Kill them.";
                break;

            case 4:
                txt.text =
                    "Gangsters had escaped from jail. Now they are making terrible Voilence in the Society.Climb the Wall and Enter in the Society.Clean Society from them.";
                break;

            case 5:
                txt.text = "Help the Police and Clear Society from Gangsters.";
                break;

            case 6:
                txt.text =
                    "Some Alian robots have come to steal our resources. Stop them.";
                break;

            case 7:
                txt.text =
                    "Some fake SuperHeros are killing the people. Kill these fake heros.";
                break;

            case 8:
                txt.text = "Robers are making some Robbery plan. Stop them.";
                break;

            case 9:
                txt.text =
                    "Robo Alians joined with bad guys. They want to steal Lab instrument. Stop them.";
                break;

            case 10:
                txt.text =
                    "Some secret agents has turned.They have some meeting with bad boys.Stop them.";
                break;
        }

        story = txt.text;
        txt.text = string.Empty;
        // The coroutine is started by name, so this string must match the method name.
        StartCoroutine("PlayText");
    }

    IEnumerator PlayText()
    {
        foreach (char c in story)
        {
            txt.text += c;
            // A 50-character briefing takes about 5 seconds. Each sound plays after its wait and
            // restarts the shared source.
            yield return new WaitForSeconds(0.1f);
            
            //audio manager
            if (SoundManager.instance != null)
            {
                SoundManager.instance.playTypeWriter();
            }
        }

        // isSkip is set by cutscenManager.cutSceneEnd, so the cut object is hidden here only if
        // the skip happened before typing finished.
        if (LevelsManager._instance.cutFlag && cutscenManager.instance.isSkip)
        {
            LevelsManager._instance.cutObj.SetActive(false);
        }
    }
}
