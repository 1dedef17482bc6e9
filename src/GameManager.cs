/*
 * Start picks one of three hand objects from the static PlayerSelection.counter and caches the
 * Animator of the object tagged Player. The attack and throw handlers set Shared.Attacktype, raise
 * an animator flag and schedule on and of through Invoke, so the hand appears partway into the
 * animation and is hidden 1.5 seconds after the click; on also clears Attack.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {
   GameObject righthand;
    void Start () {
	if(PlayerSelection.counter==0)
    {
        righthand = _1hand;
    }
    if (PlayerSelection.counter == 1)
    {
        righthand = _2hand;
    }
    if (PlayerSelection.counter == 2)
    {
        righthand = _3hand;
    }
    player = GameObject.FindGameObjectWithTag("Player");
    m_Animator = player.GetComponent<Animator>();
	}
    void on()
    {
        righthand.SetActive(true);
        m_Animator.SetBool("Attack", false);
    }
    void of()
    {
        
        righthand.SetActive(false);
    }
public void Click_On_Attack(float type)
    {
        Shared.Attacktype = type;
        m_Animator.SetBool("Attack", true);
        m_Animator.SetFloat("attacktype", type);
        // Type 0 shows the hand after 0.5 s, type 1 after 0.3 s and type 2 after 1 s.
        if (type == 0)
        {
            Invoke("on", 0.5f);
            Invoke("of", 1.5f);
           
        }
        if (type == 1)
        {
            Invoke("on", 0.3f);
            Invoke("of", 1.5f);
          
        }
        if (type == 2)
        {
            Invoke("on", 1f);
            Invoke("of", 1.5f);
           
        }
    }
	public void Click_On_throw()
    {
        Shared.Attacktype = 3;
        m_Animator.SetBool("Throw", true);
        // Throw is cleared after 0.1 s.
        Invoke("ofthrow",0.1f);
        Invoke("on", 0.01f);
        Invoke("of",1.5f);
    }
    void ofthrow()
    {
        m_Animator.SetBool("Throw", false);
    }
    // Update is called once per frame
    void Update()
    {
	}

    public GameObject _1hand;
    public GameObject _2hand;
    public GameObject _3hand;
        GameObject player;
        Animator m_Animator;
}
