/*
 * Marks a door button and holds a car reference; no behaviour.
 */
using UnityEngine;

public class CarDoorButton : MonoBehaviour {
    public GameObject currentCar;
}
