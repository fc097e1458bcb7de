/*
 * Holds only the playerDetected flag; nothing here sets or reads it.
 */
using UnityEngine;

public class EnemyAI : MonoBehaviour {
    public bool playerDetected;
}
