using UnityEngine;

/// <summary>
/// Sits on the body of a traffic car; Attack reads and clears it.
/// </summary>
public class disturbedTafic : MonoBehaviour {
    // True until the car's first hit.
    public bool firstAttack = true;
    // A "mental" car is pushed straight down by the next type 2 attack, once.
    public bool mental;
}
