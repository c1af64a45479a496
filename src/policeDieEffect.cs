/*
 * Shows the assigned effect object when efectOn is called.
 */
using UnityEngine;

public class policeDieEffect : MonoBehaviour
{
    public GameObject effect;

    public void efectOn()
    {
        effect.SetActive(true);
    }
}
