/*
 * Acts as a parking zone. While a Player-tagged object is inside, parkingImage's fill grows by
 * 0.005 each frame. At 0.9, levelCompleteNow runs 1.5 s later: it hides the image, sends
 * VehicleActivatorAndTask to GamePlayHandler and deactivates this zone. Leaving hides the image
 * but keeps its fill. Entering also makes the entering Rigidbody kinematic after 2 s.
 */
using UnityEngine;

public class ObjectController : MonoBehaviour
{
    public GameObject NextObject;
    public GameObject GamePlayHandler;
    public bool isFinalObj = false;
    GameObject TempObj;
    public GameObject parkingImage;
    bool isCalledOnced = false;
    bool isTruckEnterd;
    void Awake()
    {
        parkingImage.SetActive(false);
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            
            isTruckEnterd = true;
            parkingImage.SetActive(true);
            TempObj = other.gameObject;
            Invoke("StopVehicle", 2f);
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            isTruckEnterd = false;
            parkingImage.SetActive(false);
        }
    }

    void levelCompleteNow()
    {
        parkingImage.SetActive(false);
        GamePlayHandler.SendMessage("VehicleActivatorAndTask");
        gameObject.SetActive(false);
    }
    void Update()
    {
        if (isTruckEnterd)
        {
            parkingImage.SetActive(true);
            parkingImage.GetComponent<UnityEngine.UI.Image>().fillAmount += 0.005f;
        }
        else if (!isTruckEnterd)
        {
            parkingImage.SetActive(false);
        }
        // At 60 fps, reaching 0.9 takes 180 frames, about 3 s. isCalledOnced stops a new Invoke
        // from being queued on each later frame.
        if (parkingImage.GetComponent<UnityEngine.UI.Image>().fillAmount >= 0.9f && !isCalledOnced)
        {
            Invoke("levelCompleteNow", 1.5f);
            isCalledOnced = true;
        }

    }
    void StopVehicle()
    {
        TempObj.GetComponent<Rigidbody>().isKinematic = true;
    }
}
