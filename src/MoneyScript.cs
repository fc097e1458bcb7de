/*
 * When an object tagged Player enters this trigger, plays that object's AudioSource and destroys
 * this pickup; Start finds the GameManager by object name.
 */
using UnityEngine;

public class MoneyScript : MonoBehaviour {
    private GameManager gm;
    public float amount;
    // Use this for initialization
    void Start () {
        gm = GameObject.Find("GameManager").GetComponent<GameManager>();
    }

    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.CompareTag("Player"))
        {
            col.gameObject.GetComponent<AudioSource>().Play();
            Destroy(this.gameObject);
        }
    }


}
