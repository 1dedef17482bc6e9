/*
 * Checks whether a collider entering its trigger is tagged environment.
 */
using UnityEngine;

public class Foots : MonoBehaviour {
	
	void OnTriggerEnter(Collider c)
    {
        if(c.tag=="environment")
        {
        }
    }
}
