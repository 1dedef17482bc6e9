/*
 * Spawns the fire prefab here, parented to this object, whenever a collider tagged hand enters the
 * trigger.
 */
using UnityEngine;

public class Engine : MonoBehaviour {
    public GameObject fire;
    void OnTriggerEnter(Collider c)
    {
        if(c.tag=="hand")
        {
            GameObject fireEffect = Instantiate(fire, transform.position, transform.rotation);
            fireEffect.transform.parent = transform;
        }
    }
}
