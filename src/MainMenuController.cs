/*
 * Runs the main menu scene: three panels (main menu, map selection, level selection) are swapped
 * by coroutines that play per-item exit animations, cover the screen with the fade panel, wait one
 * second, switch panels and fade back. Level progress and graphics quality persist in PlayerPrefs
 * under LevelsUnlocked and Graphics; Start reads them to enable level buttons and the quality
 * toggles, and finished rewarded ads raise the unlock count. Coroutines are started by name,
 * interstitials are shown on the way into level selection and level loading, and Firebase
 * Analytics logs button events.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Firebase.Analytics;
using System.Collections;

public class MainMenuController : MonoBehaviour {
		public int LevelsUnlocked;

		public AudioClip Button_Sound;

		public GameObject[] MMItems;
		public GameObject MMPanel;

		public GameObject[] MSItems;
		public GameObject MSPanel;

		public GameObject[] LSItems;
		public GameObject LSPanel;

		public GameObject FadePanel;
		public GameObject[] allLevels;
		public GameObject loading;
		public GameObject NG_Splash;

		public GameObject ForestLevels;
		public GameObject SnowLevels;


		public GameObject Map1;
		public GameObject Map2;
		public GameObject SettingsPanel;
		public Button lowQ;
		public Button highQ;
		public int graphicsQuality; //Low Q=0 , High Q=1
		public GameObject RateUsPanel;
		/// <summary>
		/// Static, so the value survives scene loads for the rest of the session; Rate clears it.
		/// </summary>
		public static bool ShowRateUs = true;

		/// <summary>
		/// While true, Start skips the main menu intro animations and fade.
		/// </summary>
		public static bool selectionshow;
		public static int currentLevel;

		public Button ExitBtn;
		
		// Start is called before the first frame update
		void Start() {
				// Time.timeScale is global and persists across scene loads, so a pause left over
				// from a level would otherwise stall the menu's timed coroutines.
				Time.timeScale = 1;
				LevelsUnlocked = PlayerPrefs.GetInt("LevelsUnlocked", 1);
				// A missing Graphics preference defaults to high; HighQ or LowQ writes the value
				// back and sets the toggle buttons.
				graphicsQuality = PlayerPrefs.GetInt("Graphics", 1);
				if (graphicsQuality == 1) {
						HighQ();
				} else if (graphicsQuality == 0) {
						LowQ();
				}

				if (LevelsUnlocked >= 7) {
						Map2.GetComponent<Button>().interactable = true;
				}
				if (!selectionshow) {
						MainCall();//PlayUIAnim for main menu buttons
						FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();//fade in screen to black
				}
				// Enables the first LevelsUnlocked buttons, so allLevels needs at least that many
				// entries; with the default count of 1 only the first button works.
				for (int i = 0; i < LevelsUnlocked; i++) {
						allLevels[i].GetComponent<Button>().interactable = true; //lets mission button work and trigger the LoadLevel Function
				}
		}
		public void CallRateUsPanel()
		{
			RateUsPanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
		}
		/// <summary>
		/// Each item plays its animation after its own delay, which staggers the buttons.
		/// </summary>
		public void MainCall() {
				for (int i = 0; i < MMItems.Length; i++) {
						MMItems[i].GetComponent<PlayUIAnim>().Invoke("PlayAnim", MMItems[i].GetComponent<PlayUIAnim>().delay);
				}
		}
		/// <summary>
		/// Play goes straight toward level selection with map value 1, the snow set.
		/// </summary>
		public void PlayButton() {
				GetComponent<AudioSource>().PlayOneShot(Button_Sound);
				StartCoroutine("MSToLS", 1);
				FirebaseAnalytics.LogEvent("MainMenu:PlayClicked");
		}
		public void MapType(int val) {
				GetComponent<AudioSource>().PlayOneShot(Button_Sound);
				StartCoroutine("MSToLS", val);
		}
		public void More() {
				GetComponent<AudioSource>().PlayOneShot(Button_Sound);
				Application.OpenURL("https://play.google.com/store/apps/developer?id=Renneza+Games");
				FirebaseAnalytics.LogEvent("MainMenu:MoreApps");
		}
		public void Rate() {
				// name is this controller's own GameObject name, so ShowRateUs is cleared only
				// when the component sits on an object named RateUsButton.
				if(name=="RateUsButton"){
					ShowRateUs=false;
				}
				GetComponent<AudioSource>().PlayOneShot(Button_Sound);
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.renneza.army.commando.jungle.survival");
				FirebaseAnalytics.LogEvent("MainMenu:RateUsClicked");
		}
		public void PrivatePolicy() {
				GetComponent<AudioSource>().PlayOneShot(Button_Sound);
				Application.OpenURL("http://mivenor.example/privacy.html");
		}
		public void VegasMafia() {
				GetComponent<AudioSource>().PlayOneShot(Button_Sound);
		}
		/// <summary>
		/// The one-second wait lets the fade cover the screen before the panels swap; the second
		/// OpenCloseObjectAnimation call reveals the new panel.
		/// </summary>
		public IEnumerator MMToMS() {
				for (int i = 0; i < MMItems.Length; i++) {
						MMItems[i].GetComponent<PlayUIAnim>().Invoke("PlayAnim", MMItems[i].GetComponent<PlayUIAnim>().delay);
				}
				FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
				yield return new WaitForSeconds(1);
				MSPanel.SetActive(true);
				MMPanel.SetActive(false);
				for (int i = 0; i < MSItems.Length; i++) {
						MSItems[i].GetComponent<PlayUIAnim>().Invoke("PlayAnim", MSItems[i].GetComponent<PlayUIAnim>().delay);
				}
				FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
				
				
		}
		public IEnumerator MMToLS() {
				for (int i = 0; i < MMItems.Length; i++) {
						MMItems[i].GetComponent<PlayUIAnim>().Invoke("PlayAnim", MMItems[i].GetComponent<PlayUIAnim>().delay);
				}
				FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
				yield return new WaitForSeconds(1);
				LSPanel.SetActive(true);
				MMPanel.SetActive(false);
				for (int i = 0; i < LSItems.Length; i++) {
						LSItems[i].GetComponent<PlayUIAnim>().Invoke("PlayAnim", LSItems[i].GetComponent<PlayUIAnim>().delay);
				}
				FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
				
				
		}
		public void BackToMM() { //Works on the back option in Map selection screen
				GetComponent<AudioSource>().PlayOneShot(Button_Sound);
				StartCoroutine("LSToMM");
		}
		public IEnumerator LSToMS() {
				for (int i = 0; i < LSItems.Length; i++) {
						LSItems[i].GetComponent<PlayUIAnim>().Invoke("PlayAnim", LSItems[i].GetComponent<PlayUIAnim>().delay);
				}
				FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
				yield return new WaitForSeconds(1);
				LSPanel.SetActive(false);
				ForestLevels.SetActive(false);
				MSPanel.SetActive(true);
				for (int i = 0; i < MSItems.Length; i++) {
						MSItems[i].GetComponent<PlayUIAnim>().Invoke("PlayAnim", MSItems[i].GetComponent<PlayUIAnim>().delay);
				}
				FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
		}
		/// <summary>
		/// Shows interstitial 1 one second after starting; MSToLS starts it while the loading
		/// screen is up.
		/// </summary>
		IEnumerator ConsoliAdLoading1(){
				yield return new WaitForSeconds(1f);
				ConsoliAds.Instance.ShowInterstitial(1);
		}
		/// <summary>
		/// val 1 shows the snow levels and hides the forest ones; val 0 does the reverse.
		/// </summary>
		public IEnumerator MSToLS(int val) { //Some canvas settings are set here and The selection map level is set with the val Index value and "LSPanel.SetActive(true);" activates the Level selection Map
				for (int i = 0; i < LSItems.Length; i++) {
						LSItems[i].GetComponent<PlayUIAnim>().Invoke("PlayAnim", LSItems[i].GetComponent<PlayUIAnim>().delay);
				}
				MMPanel.SetActive(false);
				FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
				yield return new WaitForSeconds(1);
				FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
				StartCoroutine("ConsoliAdLoading1");
				loading.SetActive(true);
				loading.transform.Find("hints").GetComponent<hintLoading>().StartCoroutine("ShowHints");
						// The loading screen stays up for four seconds, however the ad turns out.
						yield return new WaitForSeconds(4);
						loading.SetActive(false);
				
				
				FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
				yield return new WaitForSeconds(1);
				LSPanel.SetActive(true);
	
				// Values other than 0 and 1 leave both level sets as they were.
				if (val == 0) {
					ForestLevels.SetActive(true);
					SnowLevels.SetActive(false);
				} else if (val == 1) {
					SnowLevels.SetActive(true);
					ForestLevels.SetActive(false);

				}
				for (int i = 0; i < MSItems.Length; i++) {
						MSItems[i].GetComponent<PlayUIAnim>().Invoke("PlayAnim", MSItems[i].GetComponent<PlayUIAnim>().delay);
				}
				FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
		}
		public IEnumerator LSToMM() {
				for (int i = 0; i < LSItems.Length; i++) {
						LSItems[i].GetComponent<PlayUIAnim>().Invoke("PlayAnim", LSItems[i].GetComponent<PlayUIAnim>().delay);
				}
				FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
				yield return new WaitForSeconds(1);
				MSPanel.SetActive(false);
				LSPanel.SetActive(false);
				MMPanel.SetActive(true);
				FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
		}
		/// <summary>
		/// levelno is a build index passed through to SceneManager.LoadScene.
		/// </summary>
		public void LoadLevel(int levelno) {
				StartCoroutine("LoadingLevel", levelno);
		}
		/// <summary>
		/// Shows the interstitial and hides the banner at once, then after a one-second fade shows
		/// the loading screen with hints for 15 seconds, so a scene change takes about 16 seconds.
		/// </summary>
		public IEnumerator LoadingLevel(int levelno) {
				FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
				StartCoroutine("LoadingLevel2");
				LSPanel.SetActive(false);
				yield return new WaitForSeconds(1);
				FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
				loading.SetActive(true);
				loading.transform.Find("hints").GetComponent<hintLoading>().StartCoroutine("ShowHints");
				yield return new WaitForSeconds(15);
				SceneManager.LoadScene(levelno);//load Level index.
		}
		IEnumerator LoadingLevel2() {
				ConsoliAds.Instance.ShowInterstitial(2);
				ConsoliAds.Instance.HideBanner();
				yield return new WaitForSeconds(0);
		}
		public void Settings() {
				SettingsPanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
		}
		/// <summary>
		/// Each quality button is disabled while its setting is active, so only the other choice
		/// can be pressed.
		/// </summary>
		public void LowQ() {//for graphic settings
				PlayerPrefs.SetInt("Graphics", 0);
				lowQ.interactable = false;
				highQ.interactable = true;
		}
		public void HighQ() {//for graphic settings
				PlayerPrefs.SetInt("Graphics", 1);
				lowQ.interactable = true;
				highQ.interactable = false;
		}
		/// <summary>
		/// Disabling the button for half a second keeps a quick double press from calling Exit
		/// twice.
		/// </summary>
		public void YouWantToExitHomeButton()
		{
				Object.FindObjectOfType<exit>().Exit();
				ExitBtn.interactable=false;
				Invoke("EnableExitButton",0.5f);
		}

		void EnableExitButton()
		{
			ExitBtn.interactable=true;
		}

		/// <summary>
		/// Nothing happens when the rewardedVideo placement is not ready; results reach
		/// AdCallbackHandler.
		/// </summary>
		public void ShowAd() {
				FirebaseAnalytics.LogEvent("Mainmenu: Show Rewarded video Clicked");
				string adPlacement = "rewardedVideo";
				Debug.Log("rewardedvideo");
				ShowOptions options = new ShowOptions();
				options.resultCallback = AdCallbackHandler;
				if (Advertisement.IsReady(adPlacement)) {
						Advertisement.Show(adPlacement, options);
				}
		}
		/// <summary>
		/// Only a finished view grants the reward; skipped and failed views are just logged.
		/// </summary>
		void AdCallbackHandler(ShowResult result) {
				switch (result) {
						case ShowResult.Finished:
								RewardComplete();
								Debug.Log("Ad Finished. Rewarding player...");
								break;
						case ShowResult.Skipped:
								Debug.Log("Ad Skipped");
								break;
						case ShowResult.Failed:
								Debug.Log("Ad failed");
								break;
				}
		}
		/// <summary>
		/// Raises the stored unlock count by one only while it is below allLevels.Length - 1: with
		/// 10 buttons, 8 becomes 9 and 9 stays. The new count is read back from PlayerPrefs and
		/// that many buttons are enabled.
		/// </summary>
		public void RewardComplete() {
				if (LevelsUnlocked < allLevels.Length - 1) {
						Debug.Log("RewardComplete" + PlayerPrefs.GetInt("LevelsUnlocked", 1));
						PlayerPrefs.SetInt("LevelsUnlocked", PlayerPrefs.GetInt("LevelsUnlocked", 1)+1);
						Debug.Log("afterRewardComplete" + PlayerPrefs.GetInt("LevelsUnlocked", 1));
						LevelsUnlocked = PlayerPrefs.GetInt("LevelsUnlocked", 1);
						Debug.Log(LevelsUnlocked);
						for (int i = 0; i < LevelsUnlocked; i++) {
								allLevels[i].GetComponent<Button>().interactable = true;
						}
						FirebaseAnalytics.LogEvent("Mainmenu: Rewarded video complete");
				}
		}
		/// <summary>
		/// Stores the full button count and enables every level button.
		/// </summary>
		public void UnlockedAllLevels() {
				PlayerPrefs.SetInt("LevelsUnlocked", allLevels.Length);
				for (int i = 0; i < allLevels.Length; i++) {
						allLevels[i].GetComponent<Button>().interactable = true;
				}
		}
}
