/*
 * Drives two button-triggered magic attacks on the player. Each one moves the effect position onto
 * the target, sets an Animator bool and disables the pressed button until a coroutine ends the
 * attack. The first attack also lends the hands as effect attach points while it runs. The second
 * shows effectpos itself and will not start while effectpos is visible.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MagicAttack : MonoBehaviour
{

    public GameObject player;
    public GameObject target;
    public AnimationClip clip;
    public GameObject effectpos;
    public Transform rightHand;
    public Transform leftHand;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// The button stays disabled for 1 second plus the clip length, for example 2.5 s with a 1.5 s
    /// clip.
    /// </summary>
    public void magicAttack(GameObject effect)
    {
        player.GetComponent<RFX4_EffectEvent>().CharacterAttachPoint = rightHand;
        player.GetComponent<RFX4_EffectEvent>().CharacterAttachPoint2 = leftHand;
        effectpos.transform.position = target.transform.position;
        effect.GetComponent<Button>().interactable = false;
        player.GetComponent<Animator>().SetBool("isMagicAttack", true);
        StartCoroutine(delayForNextAttack(effect));
    }

    IEnumerator delayForNextAttack(GameObject effect)
    {
        yield return new WaitForSeconds(1f);
        player.GetComponent<Animator>().SetBool("isMagicAttack", false);
        yield return new WaitForSeconds(clip.length);
        effect.GetComponent<Button>().interactable = true;
        player.GetComponent<RFX4_EffectEvent>().CharacterAttachPoint = null;
        player.GetComponent<RFX4_EffectEvent>().CharacterAttachPoint2 = null;
    }

    public void magicAttack2(GameObject effect)
    {
        // A visible effectpos means this attack is still running; magicAttack shares effectpos but
        // does not check it.
        if (!effectpos.activeSelf)
        {
            effectpos.transform.position = target.transform.position;
            effectpos.SetActive(true);
            player.GetComponent<Animator>().SetBool("isMagicAttack2", true);
            effect.GetComponent<Button>().interactable = false;
            StartCoroutine(attack2False(effect));
        }
    }
    IEnumerator attack2False(GameObject effect)
    {
        yield return new WaitForSeconds(1f);
        player.GetComponent<Animator>().SetBool("isMagicAttack2", false);
        // With a 1.5 s clip the button stays disabled for 3.5 s in total.
        yield return new WaitForSeconds(clip.length + 1f);
        effectpos.SetActive(false);
        effect.GetComponent<Button>().interactable = true;
    }
}
