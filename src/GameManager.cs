/*
 * Keeps the level's food, wood and stone totals. Each Add method adds val, which may be negative,
 * and writes the new total into the matching label under uicontroller, so uicontroller and its
 * labels must be set first. LevelFailed, started as a coroutine, waits delay seconds of scaled
 * time before calling the UI controller's LevelFailed.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Holds the level's player, UI and the food, wood and stone counts against what the level requires.
/// </summary>
public class GameManager : MonoBehaviour {
    public GameObject player;
    public UIController uicontroller;
    public int foodCount;
    public int foodRequired;
    public int woodCount;
    public int woodRequired;
    public int stoneCount;
    public int stoneRequired;

    public void AddFood(int val)
    {
        foodCount += val;
        uicontroller.foodCount_UI.GetComponent<Text>().text = foodCount.ToString();
    }
    public void AddWood(int val)
    {
        woodCount += val;
        uicontroller.woodCount_UI.GetComponent<Text>().text = woodCount.ToString();
    }
    public void AddStone(int val)
    {
        stoneCount += val;
        uicontroller.stoneCount_UI.GetComponent<Text>().text = stoneCount.ToString();
    }
    public IEnumerator LevelFailed(float delay)
    {
        yield return new WaitForSeconds(delay);
        uicontroller.LevelFailed();
    }
}
