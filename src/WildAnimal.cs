/*
 * Holds only the hitting flag and has no methods of its own.
 */
using UnityEngine;

public class WildAnimal : MonoBehaviour {
    public bool hitting;
}
