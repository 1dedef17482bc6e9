using UnityEngine;

public class Engine : MonoBehaviour {
    public GameObject fire;
    void OnTriggerEnter(Collider c)
    {
        if(c.tag=="hand")
        {
            // Every hand contact adds another fire effect that follows this object.
            GameObject parEfect = Instantiate(fire, transform.position, transform.rotation);
            parEfect.transform.parent = transform;
        }
    }
}
