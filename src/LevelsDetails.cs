/*
 * Serializable per-level settings edited in the Inspector: the level root, spawn transforms, task
 * vehicle strings, objective texts, the parking area and the rocks.
 */
using UnityEngine;
[System.Serializable]
public class LevelsDetails
{
    public GameObject LevelObj;
    public Transform VehiclePosition;
    public Transform DudePosition;
    public string[] TaskVehicles;
    public bool isCheckpoint;
    [Tooltip("Number of Task Text to be shown in every Level")]
    public string[] ObjectiveText;
    public GameObject ParkingArea;
    public GameObject[] Rocks;



}
