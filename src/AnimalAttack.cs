/*
 * Damages a player character when a collider whose tag is in HitObjectTags enters this trigger
 * while the linked WildAnimal's hitting flag is set, then clears that flag so each attack lands
 * once.
 */
using System.Collections.Generic;
using UnityEngine;

public class AnimalAttack : MonoBehaviour {
    public WildAnimal wai;
    public List<string> HitObjectTags;
    public int damage;
    private Damage dmg;
	// Use this for initialization
	void Start () {
		
	}
    private void OnTriggerEnter(Collider col)
    {
        if(HitObjectTags.Contains(col.gameObject.tag))
        {
            if (wai)
            {
                if (wai.hitting)
                {
                    // A target already at zero health takes no damage and leaves the flag set.
                    if (col.GetComponent<Invector.CharacterController.vTopDownController>().currentHealth > 0)
                    {
                        col.GetComponent<Invector.CharacterController.vTopDownController>().CustomDamage(damage);
                        wai.hitting = false;
                    }
                }
            }
        }
    }
}
