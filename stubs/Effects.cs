// Stand-in for the effects pack's RFX4_EffectEvent: the two hand attach points that the magic
// attack sets and clears.
using UnityEngine;

public class RFX4_EffectEvent : MonoBehaviour
{
    public Transform CharacterAttachPoint;
    public Transform CharacterAttachPoint2;
}
