/*
 * An empty component: it has no fields or methods and adds no behaviour.
 */
using UnityEngine;

public class Damage : MonoBehaviour {
}
