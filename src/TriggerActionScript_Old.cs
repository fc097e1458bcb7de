/*
 * Switches two object lists when a collider tagged with one of activatorTags enters or leaves the
 * trigger. Entering turns enableObjects on and disableObjects off, and leaving reverses both. On
 * entry, objects with an EasyTween are animated instead of activated. That also sets the entering
 * collider's motor timeScale to 0 unless stopTime is set, and locks the player's top-down
 * movement. UpdatePointText moves the point panel text on through an AutoType typing coroutine.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
public class TriggerActionScript_Old : MonoBehaviour {
    public GameObject PointUI;
    public string[] PointText;
    int text_Index;


    public bool stopTime;
    public List<string> activatorTags;
    public GameObject[] enableObjects;
    public GameObject[] disableObjects;
    public UIController uicontroller;
    public GameManager gm;
    // Use this for initialization
    void Start () {
        uicontroller = GameObject.Find("UIController").GetComponent<UIController>();
        gm = GameObject.Find("GameManager").GetComponent<GameManager>();
	}
    public void UpdatePointText()
    {
        uicontroller.GetComponent<AudioSource>().PlayOneShot(uicontroller.buttonPress);
        // The running PlayText coroutine is stopped first so new text does not type over an
        // unfinished line.
        PointUI.transform.Find("PointText").GetComponent<AutoType>().StopCoroutine("PlayText");
        if (text_Index < PointText.Length - 1)
        {
            text_Index++;
            PointUI.transform.Find("PointText").GetComponent<AutoType>().StartCoroutine("PlayText", PointText[text_Index]);
            if (text_Index == PointText.Length - 1)
            {
                PointUI.transform.Find("Next").gameObject.SetActive(false);
            }
        }
    }
    public void OnTriggerEnter(Collider col)
    {
        if (activatorTags.Contains(col.gameObject.tag))
        {
            foreach (GameObject obj in enableObjects)
            {
                if (obj.GetComponent<EasyTween>() != null)
                {
                    if (!stopTime)
                    {
                        // The entering collider's object needs a vThirdPersonMotor; a tag match
                        // without one throws here.
                        col.gameObject.GetComponent<Invector.vThirdPersonMotor>().timeScale = 0;
                    }
                    
                    obj.GetComponent<EasyTween>().OpenCloseObjectAnimation();
                    gm.player.GetComponent<Invector.CharacterController.vTopDownController>().LockMovement = true;
                }
                else
                {
                    if (col.gameObject.CompareTag("PlayerCar"))
                    {
                        // For a PlayerCar, the exit-door button is pointed at the doorCollider
                        // child under the car's root before the object is shown.
                        uicontroller.ExitCarDoor_UI.GetComponent<CarDoorButton>().currentCar = col.transform.root.Find("doorCollider").gameObject;
                        
                    }

                    obj.SetActive(true);
                }
            }

        }
        if (activatorTags.Contains(col.gameObject.tag))
        {
            foreach (GameObject obj in disableObjects)
            {
                if (obj.GetComponent<EasyTween>() != null)
                {
                    obj.GetComponent<EasyTween>().OpenCloseObjectAnimation();
                
                }
                else
                {
                    obj.SetActive(false);
                }
            }
        }
    }
    public void OnTriggerExit(Collider col)
    {
        if (activatorTags.Contains(col.gameObject.tag))
        {
            foreach (GameObject obj in enableObjects)
            {
                // On exit every object gets a plain active state, EasyTween ones included, instead
                // of being animated back.
                obj.SetActive(false);
            }
            
        }
        if (activatorTags.Contains(col.gameObject.tag))
        {
            foreach (GameObject obj in disableObjects)
            {
                obj.SetActive(true);
            }

        }
    }
}
