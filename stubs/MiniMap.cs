// Stand-in for the minimap plug-in (bl_MiniMap): the map follows m_Target; HideItem disables the
// item's marker.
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
