using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Types a message into its Text a letter at a time.
/// </summary>
public class AutoType : MonoBehaviour {
    public float letterPause = 0.05f;

    IEnumerator PlayText(string message)
    {
        GetComponent<Text>().text = "";
        foreach (char letter in message)
        {
            GetComponent<Text>().text += letter;
            yield return new WaitForSeconds(letterPause);
        }
    }
}
