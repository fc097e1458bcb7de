/*
 * Makes the special-attack button usable while a collider whose tag is in targetTags is inside
 * this trigger, and remembers that object as currentTarget.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
public class SpecialAttackZoneScript : MonoBehaviour {
	public List<string> targetTags;
	public Button Special_button;
	public GameObject currentTarget;
	// Use this for initialization
	void Start () {
	
	}
	void OnTriggerEnter(Collider col){
		if (targetTags.Contains(col.gameObject.tag)) {
			currentTarget=col.gameObject;
			Special_button.interactable=true;
		}
	}
	void OnTriggerExit(Collider col){
		// Only the remembered target's exit disables the button; a later tagged entrant replaces
		// it.
		if (col.gameObject == currentTarget) {
			currentTarget=null;
			Special_button.interactable=false;
		}
	}
	
}
