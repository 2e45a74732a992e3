/*
 * Reacts to vehicles entering or leaving this trigger by showing guide objects for whichever task
 * PlayerPrefs marks as active. It hides them again on exit or after two seconds.
 */
using UnityEngine;

public class VehicleEnterCheck : MonoBehaviour
{
    public GameObject[] RippRays;
    public GameObject LevelerRay;
    public GameObject RoadRollerRay;
    public GameObject[] ExcavatorArea;
    public GameObject Exit;
    public GameObject ExitRip;

    private void OnTriggerEnter(Collider other){
        Debug.Log(other.gameObject.name);

        if(PlayerPrefs.GetInt("ExcavationTask") == 1){
            if (other.CompareTag("Excavator") || other.CompareTag("Digging")){
                // The selected level picks the area, so ExcavatorArea needs an entry for every
                // level index.
                ExcavatorArea[PlayerPrefs.GetInt("SelectedLevel")].SetActive(true);
            }
        }

        if (PlayerPrefs.GetInt("LevelingTask") == 1 && other.gameObject.name == "LevelerRipper"){
            LevelerRay.SetActive(true);
            Exit.SetActive(true);
            // DeactiveRay hides both the leveler and roller rays, so any pending call clears
            // whichever one was shown.
            Invoke("DeactiveRay", 2);
        }
        // This branch needs LevelingTask off, so when both flags are set only the leveling branch
        // above runs.
        if (PlayerPrefs.GetInt("RippingTask") == 1 && PlayerPrefs.GetInt("LevelingTask") == 0 && other.gameObject.name == "LevelerRipper"){
            LevelerRay.SetActive(false);
            RippRays[0].SetActive(true);
            RippRays[1].SetActive(true);
            ExitRip.SetActive(true);
        }
        if (PlayerPrefs.GetInt("RollerTask") == 1 && other.gameObject.name == "RoadRoller"){
            RoadRollerRay.SetActive(true);
            Exit.SetActive(true);
            Invoke("DeactiveRay", 2);
        }
    }
    private void OnTriggerExit(Collider other){
        // Unlike entry, exit ignores the task flags, so the area is hidden whenever an excavator
        // or digging tool leaves.
        if (other.CompareTag("Excavator") || other.CompareTag("Digging")){
            ExcavatorArea[PlayerPrefs.GetInt("SelectedLevel")].SetActive(false);
        }
        if (other.gameObject.name == "LevelerRipper"){
            LevelerRay.SetActive(false);
            RippRays[0].SetActive(false);
            RippRays[1].SetActive(false);
        }
        if (other.gameObject.name == "RoadRoller"){
            RoadRollerRay.SetActive(false);
        }
    }
    void DeactiveRay(){
        LevelerRay.SetActive(false);
        RoadRollerRay.SetActive(false);
    }
}
