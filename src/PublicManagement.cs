/*
 * On Awake, spawns each car prefab once on the shared path with ping-pong looping. Each car starts
 * at a distinct random waypoint index from 0 to range minus 1 and moves at speed levelLoaded plus
 * 1. Distinctness comes from the static numbers list, which OnDestroy clears.
 */
using UnityEngine;
using System.Collections.Generic;
using SWS;

public class PublicManagement : MonoBehaviour {
    public GameObject[] cars;
    public GameObject[] positions;
    public PathManager pm;
    public int range;
    int tempRandom;
    /// <summary>
    /// Static, so every instance shares the list, and it keeps its values until OnDestroy clears
    /// it.
    /// </summary>
    static List<int> numbers = new List<int>();

    /// <summary>
    /// range must exceed the number of cars in the level; taken values are released when the level is
    /// destroyed.
    /// </summary>
    int UniqueRandomNumberGenerator()
    {
        int _Number = Random.Range(0, range);
        if (!numbers.Contains(_Number))
        {
            numbers.Add(_Number);
            return _Number;
        }
        else
        {
            // Example: with range 10 and 3 and 7 already taken, it keeps drawing until some other
            // value comes up.
            return UniqueRandomNumberGenerator();
        }
    }
    void Awake () 
    {
	    for (int i = 0; i < cars.Length; i++)
        {
            int randomNumber = UniqueRandomNumberGenerator();

            GameObject c = Instantiate(cars[i]);
            c.GetComponent<splineMove>().SetPath(pm);
            c.GetComponent<splineMove>().startPoint = randomNumber;
            c.GetComponent<splineMove>().loopType = splineMove.LoopType.pingPong;
            c.GetComponent<splineMove>().lockRotation = DG.Tweening.AxisConstraint.Z;
            c.GetComponent<splineMove>().ChangeSpeed(LevelController.levelLoaded+1);
        }
	}
    void OnDestroy()
    {
        numbers.Clear();
    }
    void Start() { 
    
    }
	
	void Update () { 
	
	}
}
