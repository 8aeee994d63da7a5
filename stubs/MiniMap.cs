// Stand-in for the minimap plug-in (bl_MiniMap): there is no map to draw, so it only holds
// m_Target, the object the game sets it to follow; HideItem disables the item's marker.
using UnityEngine;

public class bl_MiniMap : MonoBehaviour
{
    public GameObject m_Target;
}

public class bl_MiniMapItem : MonoBehaviour
{
    public void HideItem()
    {
        enabled = false;
    }
}
