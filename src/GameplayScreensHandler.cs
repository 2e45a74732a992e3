using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs the selected level: hands out its task vehicles one task at a time with their objective
/// text, moves on when a finish flag is raised, and takes the screen's button presses.
/// </summary>
public class GameplayScreensHandler : MonoBehaviour
{
    public static bool CrusherRotate;
    public static bool Pick;
    public static bool Drop;
    public static bool LevelingEnd;
    public static bool RippingEnd;
    public static bool RollingEnd;
    public static int DigCount;

    public LevelsDetails[] Levels;
    /// <summary>
    /// Every task vehicle of the scene; TaskVehicles names them.
    /// </summary>
    public GameObject[] Vehicles;
    public GameObject Dude;
    public DragMouseOrbit OrbitCamera;
    public Text TaskText;
    public GameObject LevelCompleteScreen;

    LevelsDetails level;
    int task = -1;

    void Start()
    {
        level = Levels[PlayerPrefs.GetInt("SelectedLevel")];
        level.LevelObj.SetActive(true);
        Dude.transform.position = level.DudePosition.position;
        VehicleActivatorAndTask();
    }

    /// <summary>
    /// Hands out the next task: only its vehicle stays active, at VehiclePosition, followed by the
    /// camera. Past the last task the level complete screen shows.
    /// </summary>
    public void VehicleActivatorAndTask()
    {
        task++;
        if (task >= level.TaskVehicles.Length)
        {
            LevelCompleteScreen.SetActive(true);
            return;
        }
        string vehicleName = level.TaskVehicles[task];
        foreach (GameObject vehicle in Vehicles)
        {
            vehicle.SetActive(vehicle.name == vehicleName);
            if (vehicle.activeSelf)
            {
                vehicle.transform.position = level.VehiclePosition.position;
                OrbitCamera.target = vehicle.transform;
            }
        }
        TaskText.text = level.ObjectiveText[task];
        PlayerPrefs.SetInt("ExcavationTask", vehicleName == "Excavator" ? 1 : 0);
        PlayerPrefs.SetInt("LevelingTask", vehicleName == "LevelerRipper" ? 1 : 0);
        PlayerPrefs.SetInt("RollerTask", vehicleName == "RoadRoller" ? 1 : 0);
        PlayerPrefs.SetInt("RippingTask", 0);
    }

    void Update()
    {
        // The leveler rips next, so leveling's end opens ripping without a new task.
        if (LevelingEnd)
        {
            LevelingEnd = false;
            PlayerPrefs.SetInt("LevelingTask", 0);
            PlayerPrefs.SetInt("RippingTask", 1);
        }
        if (RippingEnd)
        {
            RippingEnd = false;
            PlayerPrefs.SetInt("RippingTask", 0);
            VehicleActivatorAndTask();
        }
        if (RollingEnd)
        {
            RollingEnd = false;
            PlayerPrefs.SetInt("RollerTask", 0);
            VehicleActivatorAndTask();
        }
    }

    public void PickButton()
    {
        Pick = true;
    }

    public void DropButton()
    {
        Drop = true;
    }

    public void CrusherButton()
    {
        CrusherRotate = !CrusherRotate;
    }

    /// <summary>
    /// Closing the bucket takes a load; opening it drops the load.
    /// </summary>
    public void BucketCloseButton()
    {
        PlayerPrefs.SetInt("HasHandPickedUp", 1);
        PlayerPrefs.SetInt("HasHandDropedDown", 0);
    }

    public void BucketOpenButton()
    {
        PlayerPrefs.SetInt("HasHandPickedUp", 0);
        PlayerPrefs.SetInt("HasHandDropedDown", 1);
    }
}
