/*
 * Handles what happens when this object collides with something, choosing the reaction by the tag
 * of the object it hit. Against "environment" it spawns hittenv at the contact point and
 * deactivates itself. Against "People" it stops the Animator on the hit object's parent and
 * destroys that object after 3.5 seconds. Against "Car" it stops the car's splineMove, plays a
 * random carHit clip, frees the car's Rigidbody, spawns hittrafic and pushes the car in a way
 * chosen by Shared.Attacktype. Type 3 instead carries the car and hands it to throwobj through the
 * Collidingobj field.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Attack : MonoBehaviour
{

    public GameObject Cameraa;

    public GameObject hittrafic;
    public GameObject hittenv;
    public GameObject Collidingobj;
    public AudioClip[] carHit;
    AudioSource audios;
    public GameObject fire;



    /// <summary>
    /// Per-frame hook left without work; all behaviour is event driven from OnCollisionEnter.
    /// </summary>
    void Update()
    {

    }

    void Start()
    {

        print(gameObject.name);
    }

    void OnCollisionEnter(Collision c)
    {

        print("inner" + c.gameObject.name);

        if (c.gameObject.tag == "environment")
        {
            // The first contact supplies both where the effect appears and which way it points.
            ContactPoint contact = c.contacts[0];
            // Turns the effect's up axis to match the surface normal.
            Quaternion rot = Quaternion.FromToRotation(Vector3.up, contact.normal);
            Vector3 pos = contact.point;
            Instantiate(hittenv, pos, rot);
            gameObject.SetActive(false);
        }

        if (c.gameObject.tag == "People")
        {

            // Destroy is only scheduled here, so the Animator and minimap item are still reachable
            // on the next two lines.
            Destroy(c.collider.GetComponentInParent<Animator>().gameObject, 3.5f);

            c.collider.GetComponentInParent<Animator>().enabled = false;
            c.collider.GetComponentInParent<Animator>().gameObject.GetComponent<bl_MiniMapItem>().DestroyItem(false);

        }



        if (c.gameObject.tag == "Car")
        {
            c.collider.gameObject.GetComponentInParent<SWS.splineMove>().Stop();

            // Only clears the firstAttack flag; nothing else reads it in this method.
            if (c.collider.GetComponent<disturbedTafic>().firstAttack)
            {


                c.collider.GetComponent<disturbedTafic>().firstAttack = false;
            }


            // The int overload of Random.Range excludes its upper bound, so x runs from 0 to
            // Length-1 and needs at least one clip in carHit.
            int x = Random.Range(0, carHit.Length);

            c.collider.GetComponent<AudioSource>().PlayOneShot(carHit[x]);

            Rigidbody targetBody = c.collider.GetComponent<Rigidbody>();

            // The car must become non-kinematic, or the forces added below have no effect.
            targetBody.isKinematic = false;

            ContactPoint contact = c.contacts[0];
            Quaternion rot = Quaternion.FromToRotation(Vector3.up, contact.normal);
            Vector3 pos = contact.point;
            Instantiate(hittrafic, pos, rot);



            if (Shared.Attacktype == 0)
            {

                // Direction from this object to the car, so the push moves the car away. Example:
                // car 2 units ahead on x gives (2,0,0), y becomes 0.1, and the force is (600000,
                // 30000, 0).
                Vector3 force = c.collider.transform.position - transform.position;
                force.y = force.y + 0.1f;

                targetBody.AddForce(force * 3 * 100000);
                targetBody.AddTorque(force * 3 * 100000);

                foreach (Transform child in c.collider.transform)
                {
                    if (child.GetComponent<Rigidbody>())
                    {
                        child.GetComponent<Rigidbody>().isKinematic = false;

                    }


                }

            }
            if (Shared.Attacktype == 1)
            {


                Vector3 force = c.collider.transform.position - transform.position;
                // Same push as type 0 but with a larger upward lift, 1.1 instead of 0.1, so the
                // car is thrown higher.
                force.y = force.y + 1.1f;

                targetBody.AddForce(force * 3 * 100000);
                targetBody.AddTorque(force * 3 * 100000);


                foreach (Transform child in c.collider.transform)
                {

                    if (child.GetComponent<Rigidbody>())
                    {
                        child.GetComponent<Rigidbody>().isKinematic = false;
                    }
                }

            }

            if (Shared.Attacktype == 2)
            {

                Vector3 force = c.collider.transform.position - transform.position;


                // When mental is set, the car is slammed straight down and the flag is cleared, so
                // the next hit on it takes the else branch.
                if (c.collider.GetComponent<disturbedTafic>().mental)
                {

                    force = Vector3.down;
                    targetBody.AddForce(force * 2 * 3 * 100000);
                    targetBody.AddTorque(force * 1.5f * 3 * 100000);
                    c.collider.GetComponent<disturbedTafic>().mental = false;

                }
                else
                {



                    // Subtracting 10 from y drives the car hard into the ground along the hit
                    // direction.
                    force.y = force.y - 10;

                    targetBody.AddForce(force * 6 * 3 * 100000);
                    targetBody.AddTorque(force * 3 * 3 * 100000);

                }


                foreach (Transform child in c.collider.transform)
                {

                    if (child.GetComponent<Rigidbody>())
                    {
                        print(child.name);
                        child.GetComponent<Rigidbody>().isKinematic = false;
                        // Freed child bodies are removed after 5 seconds.
                        Destroy(child.gameObject, 5);

                    }
                }
            }
            if (Shared.Attacktype == 3)

            {
                // The parent of the hit collider is taken as the whole car and attached to this
                // object, so it moves with it until throwobj releases it.
                Collidingobj = c.collider.transform.parent.gameObject;
                Collidingobj.transform.parent = gameObject.transform;
                // Made a trigger and kinematic so it does not collide or fall while it is carried.
                Collidingobj.GetComponent<BoxCollider>().isTrigger = true;
                targetBody.isKinematic = true;
                // Invoke looks the method up by its name string, so renaming throwobj breaks this
                // call.
                Invoke("throwobj", 0.5f);
            }


            // Type 3 keeps this object active, because it still holds the carried car until
            // throwobj runs.
            if (Shared.Attacktype != 3)
            {
                gameObject.SetActive(false);

            }
        }

    }


    void throwobj()
    {
        // Unparenting first means the position read next is the car's own world position. The
        // force points from this object to the car and is scaled by 1,800,000, with torque scaled
        // by 900,000.
        Collidingobj.transform.parent = null;
        Vector3 force = Collidingobj.transform.position - transform.position;
        Collidingobj.GetComponentInChildren<BoxCollider>().isTrigger = false;
        Collidingobj.GetComponentInChildren<Rigidbody>().isKinematic = false;
        Collidingobj.GetComponentInChildren<Rigidbody>().AddForce(force * 6 * 3 * 100000);
        Collidingobj.GetComponentInChildren<Rigidbody>().AddTorque(force * 3 * 3 * 100000);

    }
}
