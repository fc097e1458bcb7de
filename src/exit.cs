/*
 * Exit calls Application.Quit, which here only logs and leaves the process running.
 */
using UnityEngine;

public class exit : MonoBehaviour {
    public void Exit()
    {
        Application.Quit();
    }
}
