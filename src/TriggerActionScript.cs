/*
 * Reacts when a collider with a tag in activatorTags enters or leaves this trigger by switching
 * lists of objects on or off. Each object is paired with the Action at the same index. On entry,
 * objects that carry an EasyTween are animated instead, and the player's motor timeScale is set to
 * 0. After either event the trigger can deactivate itself. UpdatePointText steps through PointText
 * on the point panel.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
public class TriggerActionScript : MonoBehaviour {
	public GameObject PointUI;
	public string[] PointText;
	private int text_Index;
	public enum Action{Enable, Disable}
	public List<string> activatorTags;
	public GameObject[] triggerEnterActionObjects;
	/// <summary>
	/// Indexed alongside triggerEnterActionObjects, so it must be at least as long except where the
	/// object has an EasyTween.
	/// </summary>
	public Action[] trtriggerEnterActionList;
	public bool disableOnTriggerEnter;
	public GameObject[] triggerExitActionObjects;
	public Action[] trtriggerExitActionList;
	public bool disableOnTriggerExit;
	public GameManager gameManager;
	// Use this for initialization
	void Start () {
	
	}
	public void UpdatePointText(){
		gameManager.uicontroller.GetComponent<AudioSource> ().PlayOneShot (gameManager.uicontroller.buttonPress);
		// Stops at the last entry and hides the Next button there. With three texts, calls move
		// the index from 0 to 1 to 2, and further calls only play the sound.
		if (text_Index < PointText.Length-1) {
			text_Index++;
			PointUI.transform.Find("PointText").GetComponent<Text>().text = PointText [text_Index];
			if(text_Index==PointText.Length-1){
				PointUI.transform.Find("Next").gameObject.SetActive(false);
			}
		} 
	}
	public void OnTriggerEnter(Collider col){
		if (activatorTags.Contains (col.gameObject.tag)) {
			for(int i=0;i<triggerEnterActionObjects.Length;i++){
				// EasyTween objects never read the Action list.
				if(triggerEnterActionObjects[i].GetComponent<EasyTween>()!=null){
					gameManager.player.GetComponent<Invector.vThirdPersonMotor>().timeScale=0f;
					triggerEnterActionObjects[i].GetComponent<EasyTween>().OpenCloseObjectAnimation();
					Debug.Log(col.gameObject.name);
				}
				else{
					if(trtriggerEnterActionList[i]==Action.Enable){
						triggerEnterActionObjects[i].SetActive(true);
					}
					else if(trtriggerEnterActionList[i]==Action.Disable){
						triggerEnterActionObjects[i].SetActive(false);
					}
				}
			}
			if(disableOnTriggerEnter)
			{
				this.gameObject.SetActive(false);
			}
		}
	}
	void OnTriggerExit(Collider col){
		if (activatorTags.Contains (col.gameObject.tag)) {
			for(int i=0;i<triggerExitActionObjects.Length;i++){
				if(trtriggerExitActionList[i]==Action.Enable){
					triggerExitActionObjects[i].SetActive(true);
				}
				else if(trtriggerExitActionList[i]==Action.Disable){
					triggerExitActionObjects[i].SetActive(false);
				}
			}
			if(disableOnTriggerExit)
			{
				this.gameObject.SetActive(false);
			}
		}
	}
}
