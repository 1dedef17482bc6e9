/*
 * Drives a pedestrian along an SWS spline by its distance to the Player, checked each frame while
 * IsDead is false. Under 5 units it pauses, faces the player and plays Shock; from 5 to under 25
 * it runs; farther away it walks. Each mode sets one of the Walk, Run and Shock animator flags and
 * clears the other two.
 */
using UnityEngine;

public class HumanTrafficController : MonoBehaviour {
    GameObject Player;

    public bool IsDead;

    bool deathanim;
    Animator anim;
   
    void Start()
    {
        anim = GetComponent<Animator>();
        Player = GameObject.FindWithTag("Player");
    }

    bool isRotated;
    void OnCollisionEnter(Collision c)
    {
        if (c.collider.tag == "Player") 
        {
            // Touching the player flips the spline direction by setting reverse.
            GetComponent<SWS.splineMove>().reverse = true;
        }
    }

    void Update()
    {
        if (!IsDead) {
            if (Vector3.Distance(transform.position, Player.transform.position) < 25 && Vector3.Distance(transform.position, Player.transform.position) >= 5) 
            {
                run();
            }
            else if (Vector3.Distance(gameObject.transform.position, Player.transform.position) < 5) 
            {
                Stop();
            }
            else {
                wander();
            }
        
        }
        else {
        
        }
    }
    void Stop() 
    {
        print("stop");

        GetComponent<Transform>().LookAt(Player.transform);
        anim.SetBool("Shock", true);
        anim.SetBool("Walk", false);
        anim.SetBool("Run", false);
        GetComponent<SWS.splineMove>().Pause(0);
    }
    void wander() {
      
        walk();
    }
    void run()
    {

        anim.SetBool("Run", true);
        anim.SetBool("Walk", false);
        anim.SetBool("Shock", false);

        int speed = Random.Range(4, 6);
        GetComponent<SWS.splineMove>().Resume();
        // Running speed is twice walking speed: with levelLoaded 2, walk uses 3 and run uses 6.
        GetComponent<SWS.splineMove>().ChangeSpeed((LevelController.levelLoaded + 1) * 2);
    }

    void walk()
    {
        GetComponent<SWS.splineMove>().Resume();

        anim.SetBool("Walk", true);
        anim.SetBool("Run", false);
        anim.SetBool("Shock", false);
        float speed = Random.Range(0.5f,1f);
        GetComponent<SWS.splineMove>().ChangeSpeed(LevelController.levelLoaded +1);
    }
}
