/*
 * Lowers stoneHealth on each GetHit call, plays a hit sound and shows the value on the
 * UIController's stone bar. At zero it can add one stone to the GameManager. It then walks the
 * enable and disable arrays and switches each object by its paired condition. Finally it resets
 * health to 10, so the mine can be hit again. GameManager and UIController are found by name in
 * Start, so GetHit must not run before Start.
 */
using UnityEngine;

public class StoneMine : MonoBehaviour {
    public GameObject[] enableObject;
    /// <summary>
    /// Each entry pairs by index with enableObject and numberOfStones, so those arrays must be at
    /// least as long as enableObject.
    /// </summary>
    public enum EnableAfter { RequiredStones = -1, ThisStoneChopped, NumberOfStones }
    public EnableAfter[] enableAfter;
    public int[] numberOfStones;

    public GameObject[] disableobject;
    public enum DisableAfter { RequiredStones = -1, ThisStoneChopped, NumberOfStones }
    public DisableAfter[] disableAfter;
    public int[] numberOfStones1;

    public float stoneHealth;
    public bool isIncrementStone;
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
        // Stopping by name first restarts the bar's 5 s timer, and passing the new health keeps
        // the bar current.
        uicontroller.StopCoroutine("ShowStoneHealth");
        stoneHealth--;
        audioManager.transform.Find("RockHit").GetComponent<AudioSource>().Play();
        uicontroller.StartCoroutine("ShowStoneHealth", stoneHealth);
        if (stoneHealth <= 0)
        {
            if (isIncrementStone)
            {
                gm.AddStone(1);
            }

            for (int i = 0; i < enableObject.Length; i++)
            {
                if (enableAfter[i] == EnableAfter.RequiredStones)
                {
                    // Equality, not >=: the object switches only if stoneCount equals
                    // stoneRequired at this moment, and a count already past it does not match.
                    if (gm.stoneCount == gm.stoneRequired)
                    {
                        enableObject[i].SetActive(true);
                    }
                }
                else if (enableAfter[i] == EnableAfter.NumberOfStones)
                {
                    if (gm.stoneCount == numberOfStones[i])
                    {
                        enableObject[i].SetActive(true);
                    }
                }
                else if (enableAfter[i] == EnableAfter.ThisStoneChopped)
                {
                    enableObject[i].SetActive(true);
                }
            }

            for (int i = 0; i < disableobject.Length; i++)
            {
                // Same pairing rule as above: disableAfter and numberOfStones1 must be at least as
                // long as disableobject.
                if (disableAfter[i] == DisableAfter.RequiredStones)
                {
                    if (gm.stoneCount == gm.stoneRequired)
                    {
                        disableobject[i].SetActive(false);
                    }
                }
                else if (disableAfter[i] == DisableAfter.NumberOfStones)
                {
                    if (gm.stoneCount == numberOfStones1[i])
                    {
                        disableobject[i].SetActive(false);
                    }
                }
                else if (disableAfter[i] == DisableAfter.ThisStoneChopped)
                {
                    disableobject[i].SetActive(false);
                }
            }
            // Health goes back to 10 rather than the Inspector value. ShowStoneHealth divides by
            // 10, so the bar reads full again.
            stoneHealth = 10;

        }
    }
}
