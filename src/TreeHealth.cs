/*
 * Handles a tree that can be chopped: each GetHit lowers treeHealth, plays a hit sound and shows
 * the value on the UIController's tree bar. At zero it can add wood and plays a fall sound. It
 * gives the parent object a heavily damped Rigidbody so the tree starts to topple, and
 * ReleaseEnergy removes that damping after 1 s. It also clears the tag, moves the object to layer
 * 20, applies the enable and disable conditions by index, and hides the parent 15 s later in
 * DisableTree.
 */
using UnityEngine;

public class TreeHealth : MonoBehaviour {
    public GameObject[] enableObject;
    public enum EnableAfter { RequiredTreesChopped = -1, ThisTreeChopped, NumberOfTreesChopped }
    public EnableAfter[] enableAfter;
    public int[] numberOfTrees;

    public GameObject[] disableobject;
    public enum DisableAfter { RequiredTreesChopped = -1, ThisTreeChopped, NumberOfTreesChopped }
    public DisableAfter[] disableAfter;
    public int[] numberOfTrees1;

    public float treeHealth;
    public bool isIncrementWood;
    public GameObject audioManager;

    GameManager gm;
    UIController uicontroller;
    Rigidbody r;
    // Use this for initialization
    void Start () {
        gm = GameObject.Find("GameManager").GetComponent<GameManager>();
        uicontroller = GameObject.Find("UIController").GetComponent<UIController>();
    }

    public void GetHit()
    {
        uicontroller.StopCoroutine("ShowTreeHealth");
        // ShowTreeHealth divides by 8, so a tree set to 8 health starts with a full bar, and 4
        // hits leave it half full.
        treeHealth--;
        audioManager.transform.Find("TreeHit").GetComponent<AudioSource>().Play();
        uicontroller.StartCoroutine("ShowTreeHealth", treeHealth);
        if (treeHealth <= 0)
        {
            if (isIncrementWood)
            {
                gm.AddWood(1);
            }
            audioManager.transform.Find("TreeFall").GetComponent<AudioSource>().Play();
            // The Rigidbody goes on the parent, so the whole tree falls; drag 10 slows the first
            // second until ReleaseEnergy sets both drags to 0.
            r = transform.parent.gameObject.AddComponent<Rigidbody>();
            r.drag = 10;
            r.angularDrag = 10;
            Invoke("ReleaseEnergy", 1f);
            // Once the tag is cleared, checks on this object's tag no longer match.
            transform.tag ="Untagged";
            gameObject.layer = 20;

            for (int i = 0; i < enableObject.Length; i++)
            {
                if(enableAfter[i]== EnableAfter.RequiredTreesChopped)
                {
                    // Matches only when woodCount equals woodRequired exactly, not when it is
                    // higher.
                    if (gm.woodCount == gm.woodRequired)
                    {
                        enableObject[i].SetActive(true);
                    }
                }
                else if (enableAfter[i] == EnableAfter.NumberOfTreesChopped)
                {
                    if (gm.woodCount == numberOfTrees[i])
                    {
                        enableObject[i].SetActive(true);
                    }
                }
                else if (enableAfter[i] == EnableAfter.ThisTreeChopped)
                {
                    enableObject[i].SetActive(true);
                }
            }

            for (int i = 0; i < disableobject.Length; i++)
            {
                if (disableAfter[i] == DisableAfter.RequiredTreesChopped)
                {
                    if (gm.woodCount == gm.woodRequired)
                    {
                        disableobject[i].SetActive(false);
                    }
                }
                else if (disableAfter[i] == DisableAfter.NumberOfTreesChopped)
                {
                    if (gm.woodCount == numberOfTrees1[i])
                    {
                        disableobject[i].SetActive(false);
                    }
                }
                else if (disableAfter[i] == DisableAfter.ThisTreeChopped)
                {
                    disableobject[i].SetActive(false);
                }
            }

            // Invoke calls DisableTree by name after 15 s of scaled time, so a pause delays it.
            Invoke("DisableTree", 15);
        }
    }
    public void DisableTree()
    {
        // Hides the parent, which holds the Rigidbody added on the fall, so the whole tree goes.
        transform.parent.gameObject.SetActive(false);
    }
    public void ReleaseEnergy()
    {
        r.drag = 0;
        r.angularDrag = 0;
    }
}
