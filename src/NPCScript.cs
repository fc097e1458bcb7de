/*
 * Holds the isRunToSafe flag and an Animator reference; no methods.
 */
using UnityEngine;

public class NPCScript : MonoBehaviour {
    public bool isRunToSafe;
    public Animator animator;
}
