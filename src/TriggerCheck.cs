/*
 * Runs a carry-and-drop loop for a hand object. Touching a Rock while the pick-up flag is set
 * hides the rock and shows child 0 as the carried load. Touching TruckBack or Khai while the drop
 * flag is set hides the load, shows child 1 as a particle for two seconds and counts the drop.
 * From three drops on, the Handler is sent VehicleActivatorAndTask. WorkNow, set on entry and
 * cleared on exit, limits the stay handlers to one counted drop per contact.
 */
using UnityEngine;

public class TriggerCheck : MonoBehaviour
{
    int DigCount = 0;
    int Dropcount = 0;
    public GameObject Handler;
    private GameObject TempSnowParticle;
    private bool WorkNow;
	// Use this for initialization
	void Start (){}
  
    private void OnTriggerEnter(Collider Other){
        if(Other.gameObject.tag == "Rock"){
            Debug.Log("Triggered");
            WorkNow = true;
            if (PlayerPrefs.GetInt("HasHandPickedUp") == 1){
                // The visible load is the guard, so a hand that already carries something cannot
                // take a second rock.
                if (!transform.GetChild(0).gameObject.activeSelf){
                    DigCount++;
                    Debug.Log(DigCount);
                    transform.GetChild(0).gameObject.SetActive(true);
                    Other.gameObject.SetActive(false);
                }
            }
        }
        if (Other.gameObject.tag == "TruckBack"){
            WorkNow = true;
            if (PlayerPrefs.GetInt("HasHandDropedDown") == 1){
                // Hiding child 0 here makes the stay handler's load check fail for this contact,
                // so this drop is counted only once.
                if (transform.GetChild(0).gameObject.activeSelf){
                    TempSnowParticle = transform.GetChild(1).gameObject;
                    TempSnowParticle.SetActive(true);
                    transform.GetChild(0).gameObject.SetActive(false);
                    Dropcount++;
                    // Example: drops at 0 s and 1 s queue two calls; the call at 2 s hides the
                    // particle and the one at 3 s finds it cleared.
                    Invoke("DeActiveParticle", 2);
                    // The message is sent on every drop from the third on, for example at counts
                    // 3, 4 and 5.
                    if (Dropcount >= 3){
                        Handler.SendMessage("VehicleActivatorAndTask");
                    }
                }
            }
        }

        if (Other.gameObject.tag == "Khai"){
            WorkNow = true;
            if (PlayerPrefs.GetInt("HasHandDropedDown") == 1){
                if (transform.GetChild(0).gameObject.activeSelf){
                    TempSnowParticle = transform.GetChild(1).gameObject;
                    TempSnowParticle.SetActive(true);
                    transform.GetChild(0).gameObject.SetActive(false);
                    Dropcount++;
                    Invoke("DeActiveParticle", 2);
                    if (Dropcount >= 3){
                        Handler.SendMessage("VehicleActivatorAndTask");
                    }
                }
            }
        }
    }

    private void OnTriggerStay(Collider Other){
        if (Other.gameObject.tag == "Rock"){
            Debug.Log("Triggered");
            if (PlayerPrefs.GetInt("HasHandPickedUp") == 1){
                // Unlike the entry handler, a pick-up here leaves DigCount unchanged.
                if (!transform.GetChild(0).gameObject.activeSelf){
                    Debug.Log(DigCount);
                    transform.GetChild(0).gameObject.SetActive(true);
                    Other.gameObject.SetActive(false);
                }
            }
        }
        if (Other.gameObject.tag == "TruckBack"){
            if (PlayerPrefs.GetInt("HasHandDropedDown") == 1){
                if (transform.GetChild(0).gameObject.activeSelf){
                    TempSnowParticle = transform.GetChild(1).gameObject;
                    TempSnowParticle.SetActive(true);
                    transform.GetChild(0).gameObject.SetActive(false);
                    // WorkNow stays true only until the first counted drop after an entry, so a
                    // contact adds at most one to Dropcount here, however many frames it lasts.
                    if(WorkNow){
                        Dropcount++;
                        WorkNow = false;
                    }
                    Invoke("DeActiveParticle", 2);
                    // DummySnowy must hold at least two objects: index 0 appears at the first drop
                    // and index 1 from the third.
                    if(Dropcount == 1){
                        DummySnowy[0].SetActive(true);
                    }
                    if (Dropcount >= 3){
                        DummySnowy[1].SetActive(true);
                        Handler.SendMessage("VehicleActivatorAndTask");
                    }
                }
            }
        }

        if (Other.gameObject.tag == "Khai"){
            if (PlayerPrefs.GetInt("HasHandDropedDown") == 1){
                if (transform.GetChild(0).gameObject.activeSelf){
                    TempSnowParticle = transform.GetChild(1).gameObject;
                    TempSnowParticle.SetActive(true);
                    transform.GetChild(0).gameObject.SetActive(false);
                    if (WorkNow){
                        Dropcount++;
                        WorkNow = false;
                    }
                    Invoke("DeActiveParticle", 2);
                    if (Dropcount >= 3){
                        Handler.SendMessage("VehicleActivatorAndTask");
                    }
                }
            }
        }
    }

    private void OnTriggerExit(Collider Other){
        if (Other.gameObject.tag == "Rock"){
            WorkNow = false;
        }
        // The exit handler repeats the TruckBack count checks, so the Handler can receive the
        // message again when the hand leaves.
        if (Other.gameObject.tag == "TruckBack"){
            WorkNow = false;
            if (Dropcount == 1){
                DummySnowy[0].SetActive(true);
            }
            if (Dropcount >= 3){
                DummySnowy[1].SetActive(true);
                Handler.SendMessage("VehicleActivatorAndTask");
            }
        }

        if (Other.gameObject.tag == "Khai"){
            WorkNow = false;
        }
    }
    public GameObject[] DummySnowy;
    private void DeActiveParticle(){
        // An earlier drop's call may already have hidden and cleared it.
        if (TempSnowParticle == null) return;
        TempSnowParticle.SetActive(false);
        TempSnowParticle = null;
    }
}
