// Stand-in for the minimap package's item: an object's marker on the minimap, and nothing drawn.
using UnityEngine;

public class bl_MiniMapItem : MonoBehaviour
{
    // Takes the item off the minimap; `immediate` only chose whether the marker faded out first.
    public void DestroyItem(bool immediate)
    {
        Debug.Log("Minimap: " + name + " removed");
        Destroy(this);
    }
}
