// Stand-in for the minimap pack's bl_MiniMapItem: an empty component, only a field's type here.
using UnityEngine;

public class bl_MiniMapItem : MonoBehaviour
{
}
