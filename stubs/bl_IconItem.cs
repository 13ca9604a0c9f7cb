// Stand-in for the minimap icon component: the game only holds a field of this type.
using UnityEngine;

public class bl_IconItem : MonoBehaviour
{
}
