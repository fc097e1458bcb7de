using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Shows the hints one after another, a new one every 2 s of real time, while ShowHints runs.
/// </summary>
public class hintLoading : MonoBehaviour {
    public string[] hints;

    public IEnumerator ShowHints()
    {
        for (int i = 0; ; i = (i + 1) % hints.Length)
        {
            GetComponent<Text>().text = hints[i];
            yield return new WaitForSecondsRealtime(2f);
        }
    }
}
