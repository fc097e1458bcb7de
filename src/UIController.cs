/*
 * Runs the level's UI. Start resets time scale and plays the title and intro sequence. Public
 * methods pause, resume, restart, change level, swap car controls and open the complete or failed
 * panels. Several of them also show an interstitial ad and log a Firebase Analytics event with the
 * scene's build index. StoneMine and TreeHealth start the Show…Health coroutines by name and stop
 * them by name first, so each hit restarts the 5 s display.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Firebase.Analytics;
public class UIController : MonoBehaviour {
	public GameObject controls;
	public GameObject InGameUI;
	public GameObject vehicleControls;
	public GameObject steerUI_Car;
	public GameObject buttonUI_Car;
	public GameObject LevelCompletePanel;
	public GameObject LevelFailedPanel;
	public GameObject PausePanel;
	public GameObject levelTitle;
	public GameObject Tutorial_Intro_Panel;
	public GameObject LevelEnd_Panel;
	public GameObject FadePanel;
	public GameObject woodCount_UI;
    public GameObject TreeHealth;
    public GameObject stoneCount_UI;
    public GameObject StoneHealth;

    public GameObject foodCount_UI;
    public GameObject FenceHealth;

    public GameObject people_text_UI;
    public GameObject EnterCarDoor_UI;
    public GameObject ExitCarDoor_UI;
    public  AudioClip buttonPress;
	public GameObject loading;
	/// <summary>
	/// Static, so it keeps its value across scene loads; Start sets it back to true for each level.
	/// </summary>
	public static bool isSteering=true;
	// Use this for initialization
	void Start () {
		// Scaled time runs from the first frame; PauseGame stops it and ResumeGame sets it back to 1.
		Time.timeScale = 1f;
		isSteering = true;
		StartCoroutine ("StartingShashka");
	}
	public IEnumerator StartingShashka() {
		levelTitle.GetComponent<EasyTween>().OpenCloseObjectAnimation();
		// WaitForSeconds counts scaled time, which runs from Start, so the title hides after 5 s and
		// the intro opens 5 s later.
		yield return new WaitForSeconds (5.0f);
		levelTitle.GetComponent<EasyTween>().OpenCloseObjectAnimation();
		yield return new WaitForSeconds (5.0f);
		FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
		Tutorial_Intro_Panel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
	}
	public void PauseGame(){
		controls.SetActive (false);
		Time.timeScale=0f;
		// The car camera's listener is muted only while a CarCamera object is active; ResumeGame
		// turns it back on the same way.
		if (GameObject.Find ("CarCamera") != null) {
			GameObject.Find ("CarCamera").GetComponent<AudioListener> ().enabled = false;
		}
		GetComponent<AudioSource> ().PlayOneShot (buttonPress);
		// PauseGame and ResumeGame both make this same call on the panel, so their calls must
		// alternate for the panel to stay in step.
		PausePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        ConsoliAds.Instance.ShowInterstitial(3);

        FirebaseAnalytics.LogEvent("Level"+SceneManager.GetActiveScene().buildIndex+": PauseClicked");
	}
	public void ResumeGame(){
		controls.SetActive (true);
		Time.timeScale = 1f;
		if (GameObject.Find ("CarCamera") != null) {
			GameObject.Find ("CarCamera").GetComponent<AudioListener> ().enabled = true;
		}
		GetComponent<AudioSource> ().PlayOneShot (buttonPress);
		PausePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
	}
	public void LevelComplete(){
		InGameUI.SetActive (false);
		LevelCompletePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
		// Unlocks the next level only when the saved value is not above this index and the index
		// is below 12. For example, completing level 5 with LevelsUnlocked at 5 stores 6, while
		// level 12 stores nothing.
		if (PlayerPrefs.GetInt ("LevelsUnlocked") <= Application.loadedLevel&&Application.loadedLevel<12) {
			PlayerPrefs.SetInt("LevelsUnlocked",Application.loadedLevel+1);
		}

        ConsoliAds.Instance.ShowInterstitial(4);
        FirebaseAnalytics.LogEvent("LevelProgression","Completed",SceneManager.GetActiveScene().buildIndex);
	}
	public void LevelFailed(){
		InGameUI.SetActive (false);
		LevelFailedPanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();

        ConsoliAds.Instance.ShowInterstitial(5);
        FirebaseAnalytics.LogEvent("LevelProgression", "Failed", SceneManager.GetActiveScene().buildIndex);
    }
    public void LoadNextLevel()
	{
		GetComponent<AudioSource> ().PlayOneShot (buttonPress);
		// Build index 10 takes the 8 s GameFinishLoading path, and every other index uses Loading;
		// both end in scene 0.
		if (Application.loadedLevel == 10) {
			StartCoroutine("GameFinishLoading");
		}
		else{
			StartCoroutine("Loading");
		}
        FirebaseAnalytics.LogEvent("Level" + SceneManager.GetActiveScene().buildIndex + ":NextLevelClicked");
    }
	public IEnumerator Loading(){
		// Realtime waits and unscaled animation keep the fade working even when timeScale is 0, as
		// it is after PauseGame.
		FadePanel.GetComponent<EasyTween>().SetUnscaledTimeAnimation(true);
		FadePanel.GetComponent<EasyTween>().SetAnimatioDuration(1);
		FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
		yield return new WaitForSecondsRealtime(1f);
		FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
		loading.SetActive (true);
		// Set true before this load to scene 0, while GoToMainMenu sets it false for the same
		// load.
		MainMenuController.selectionshow = true;
		loading.transform.Find ("hints").GetComponent<hintLoading> ().StartCoroutine ("ShowHints");
		yield return new WaitForSecondsRealtime (10.0f);
		SceneManager.LoadScene (0);
		
	}
	public IEnumerator GameFinishLoading(){
		FadePanel.GetComponent<EasyTween>().SetUnscaledTimeAnimation(true);
		FadePanel.GetComponent<EasyTween>().SetAnimatioDuration(1);
		FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
		yield return new WaitForSecondsRealtime(1f);
		FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
		loading.SetActive (true);
		loading.transform.Find ("hints").GetComponent<hintLoading> ().StartCoroutine ("ShowHints");
		yield return new WaitForSecondsRealtime (8.0f);
		SceneManager.LoadScene (0);
	}
	public void Restart()
	{
		GetComponent<AudioSource> ().PlayOneShot (buttonPress);
		// timeScale is not reset here; Start in the reloaded scene sets it to 1.
		SceneManager.LoadScene (Application.loadedLevel);
	}
	public void GoToMainMenu()
	{
		GetComponent<AudioSource> ().PlayOneShot (buttonPress);
		MainMenuController.selectionshow = false;
		SceneManager.LoadScene(0);
	}
	public void ChangeDriveInput(){ 
		// Switches between the steering and button layouts, keeping exactly one of the two
		// visible.
		if (isSteering == true) {
			isSteering=false;
			steerUI_Car.SetActive(false);
			buttonUI_Car.SetActive(true);
		}
		else{
			isSteering=true;
			steerUI_Car.SetActive(true);
			buttonUI_Car.SetActive(false);
		}
	}
    public IEnumerator ShowTreeHealth(float val)
    {
        TreeHealth.SetActive(true);
        // A tree at 6 health shows 0.75, and fillAmount clamps values above 8 to full.
        TreeHealth.transform.Find("treeHealthSlider").GetComponent<Image>().fillAmount = val / 8;
        // This wait uses scaled time, so while paused the bar stays up until time resumes.
        yield return new WaitForSeconds(5);
        TreeHealth.SetActive(false);
    }
    public IEnumerator ShowFenceHealth(float val)
    {
        FenceHealth.SetActive(true);
        FenceHealth.transform.Find("fenceHealthSlider").GetComponent<Image>().fillAmount = val / 8;
        yield return new WaitForSeconds(5);
        FenceHealth.SetActive(false);
    }
    public IEnumerator ShowStoneHealth(float val)
    {
        StoneHealth.SetActive(true);
        // Divided by 10 to match StoneMine's reset value, so 7 health shows 0.7.
        StoneHealth.transform.Find("stoneHealthSlider").GetComponent<Image>().fillAmount = val / 10;
        yield return new WaitForSeconds(5);
        StoneHealth.SetActive(false);
    }
}
