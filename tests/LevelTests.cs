using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is one static world, so tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Level 1 as the example builds it, run by the engine stand-in's loop: one test a job, then the
/// rules the jobs rest on.
/// </summary>
public class LevelTests
{
    /// <summary>
    /// Builds a new level and steps once, so the tests begin from a scene whose scripts have
    /// already run once.
    /// </summary>
    static Level1 Start()
    {
        Level1 level = Level1.Build();
        Engine.Step();
        return level;
    }

    /// <summary>Hands tasks out until the named vehicle's.</summary>
    static Level1 StartAt(string vehicle, Level1 level = null)
    {
        level = level ?? Start();
        while (!level[vehicle].activeSelf)
            level.Handler.VehicleActivatorAndTask();
        // One more step after the switch, so the newly active vehicle's scripts run before the
        // test moves anything.
        Engine.Step();
        return level;
    }

    static void Move(Level1 level, string name, float x, float y, float z, float seconds = 0.1f)
    {
        level[name].transform.position = new Vector3(x, y, z);
        Engine.Run(seconds);
    }

    /// <summary>What the game logs while the engine runs the given seconds.</summary>
    static string Logged(float seconds)
    {
        TextWriter console = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        Engine.Run(seconds);
        Console.SetOut(console);
        return log.ToString();
    }

    /// <summary>
    /// GetHeights takes the column first, then the row, so x picks the column and z picks the row
    /// of the heightmap, and a 1 by 1 read returns that single sample.
    /// </summary>
    static float Height(Level1 level, int x, int z) => level.Terrain.terrainData.GetHeights(x, z, 1, 1)[0, 0];

    [Fact]
    public void TheHandlerHandsOutEachTaskThenShowsLevelComplete()
    {
        Level1 level = Start();
        Assert.True(level["SnowBlocks"].activeSelf);
        Assert.Equal(new Vector3(56, 3, 8), level["Dude"].transform.position);
        LevelsDetails details = level.Handler.Levels[0];
        for (int task = 0; task < details.TaskVehicles.Length; task++)
        {
            string name = details.TaskVehicles[task];
            foreach (GameObject vehicle in level.Handler.Vehicles)
                Assert.Equal(vehicle.name == name, vehicle.activeSelf);
            Assert.Equal(new Vector3(8, 3, 8), level[name].transform.position);
            Assert.Same(level[name].transform, level.Handler.OrbitCamera.target);
            Assert.Equal(details.ObjectiveText[task], level.Handler.TaskText.text);
            Assert.Equal(name == "Excavator" ? 1 : 0, PlayerPrefs.GetInt("ExcavationTask"));
            Assert.Equal(name == "LevelerRipper" ? 1 : 0, PlayerPrefs.GetInt("LevelingTask"));
            Assert.Equal(name == "RoadRoller" ? 1 : 0, PlayerPrefs.GetInt("RollerTask"));
            Assert.False(level["LevelComplete"].activeSelf);
            level.Handler.VehicleActivatorAndTask();
        }
        Assert.True(level["LevelComplete"].activeSelf);
        // Past the last task nothing more is handed out.
        level.Handler.VehicleActivatorAndTask();
        Assert.True(level["Crusher"].activeSelf);
    }

    [Fact]
    public void ADragOrbitsTheCameraWhichGlidesOnWithPitchClamped()
    {
        Level1 level = Start();
        Transform camera = level["MainCamera"].transform;
        camera.rotation = Quaternion.Euler(-10, 0, 0);
        level.Handler.OrbitCamera.enabled = false;
        level.Handler.OrbitCamera.enabled = true;
        Engine.Step();
        Assert.Equal(350, camera.eulerAngles.x, 1);
        Input.SetMouseButton(true);
        Engine.Step();
        // A Mouse Y of -100 over 0.2 s pushes the pitch far beyond its upper limit, which is why
        // it ends at 80. The yaw still growing after the button is released is the glide.
        Input.SetAxis("Mouse X", 1);
        Input.SetAxis("Mouse Y", -100);
        Engine.Run(0.2f);
        Input.SetMouseButton(false);
        Engine.Step();
        float yaw = camera.eulerAngles.y;
        Engine.Run(0.2f);
        Assert.True(camera.eulerAngles.y > yaw + 1);
        Assert.Equal(80, camera.eulerAngles.x, 1);
        // SnowPlow, the first task vehicle, is the target, and the orbit keeps the camera 5 units
        // from it.
        Assert.Equal(5, Vector3.Distance(camera.position, level["SnowPlow"].transform.position), 3);
    }

    [Fact]
    public void ClampAngleWrapsOneTurnThenClamps()
    {
        Assert.Equal(10, DragMouseOrbit.ClampAngle(370, -20, 80));
        Assert.Equal(-10, DragMouseOrbit.ClampAngle(-370, -20, 80));
        Assert.Equal(80, DragMouseOrbit.ClampAngle(100, -20, 80));
        Assert.Equal(-20, DragMouseOrbit.ClampAngle(-30, -20, 80));
    }

    [Fact]
    public void TheOrbitCameraWithoutTargetLogsAssignTransform()
    {
        Level1 level = Start();
        level.Handler.OrbitCamera.target = null;
        // A single frame's deltaTime is enough for the message to appear.
        Assert.Contains("Assign Transform", Logged(Time.deltaTime));
    }

    [Fact]
    public void OnlyAnObstacleOnTheCameraLayerMaskPullsTheCameraIn()
    {
        foreach (int layer in new[] { 0, 8 })
        {
            Level1 level = Start();
            level["Building"].layer = layer;
            Move(level, "Building", 8, 3, 5);
            float distance = Vector3.Distance(level["MainCamera"].transform.position, level["SnowPlow"].transform.position);
            Assert.Equal(layer == 8 ? 1 : 5, distance, 2);
        }
    }

    [Fact]
    public void TheCrusherCrushesEachRockOnceAndTheLastFinishesTheTask()
    {
        Level1 level = StartAt("Crusher");
        GameObject rock = level["CrushRock1"];
        Quaternion drill = level["Drill"].transform.rotation;
        level.Handler.CrusherButton();
        Move(level, "CrushRock1", 8, 3, 8, 3);
        Assert.NotEqual(drill, level["Drill"].transform.rotation);
        Assert.NotEqual(new Vector3(8, 3, 8), rock.transform.position);
        Assert.True(rock.GetComponent<BoxCollider>().isTrigger);
        Engine.Run(1.5f);
        Assert.False(rock.GetComponent<BoxCollider>().isTrigger);
        Assert.Equal(new Vector3(8, 3, 8), rock.transform.position);
        Engine.Run(3);
        Assert.False(rock.activeSelf);
        Assert.Equal(1, DrillCrush.RocksDropCount);
        Assert.False(level["LevelComplete"].activeSelf);
        Move(level, "CrushRock2", 8, 3, 8, 5);
        Assert.True(level["LevelComplete"].activeSelf);
    }

    [Fact]
    public void TheGroundPatchShows1_5SecondsAfterTheTruckEnters()
    {
        Level1 level = StartAt("Truck");
        MeshRenderer patch = level["GroundPatch"].GetComponent<MeshRenderer>();
        Move(level, "Truck", 8, 3, 40, 1.4f);
        Assert.False(patch.enabled);
        Engine.Run(0.2f);
        Assert.True(patch.enabled);
    }

    [Fact]
    public void TheJoystickEasesRipperAndLevelerAgainstEachOther()
    {
        Level1 level = StartAt("LevelerRipper");
        Transform ripper = level["Ripper"].transform, leveler = level["Leveler"].transform;
        Input.SetMouseButton(true);
        Engine.Step();
        Input.mousePosition = new Vector3(100, 0, 0);
        Engine.Run(1);
        Assert.InRange(ripper.localRotation.eulerAngles.x, 5, 29);
        Assert.InRange(leveler.localRotation.eulerAngles.x, 341, 355);
        Input.mousePosition = new Vector3(-100, 0, 0);
        Engine.Run(3);
        Assert.InRange(ripper.localRotation.eulerAngles.x, 331, 345);
        Assert.InRange(leveler.localRotation.eulerAngles.x, 5, 19);
    }

    [Fact]
    public void TheLevelerAndTheRollerRestoreTheSavedHeights()
    {
        foreach (string vehicle in new[] { "LevelerRipper", "RoadRoller" })
        {
            Level1 level = StartAt(vehicle);
            level.Terrain.terrainData.SetHeights(30, 30, new float[,] { { 0.1f } });
            Move(level, vehicle, 24, 3, 44);
            Assert.Equal(0.2f, Height(level, 30, 30));
        }
    }

    [Fact]
    public void TheRipperEditsTheTerrainOnlyOverTerrain()
    {
        Level1 level = StartAt("LevelerRipper");
        Move(level, "LevelerRipper", 24, 3, 44);
        Move(level, "LevelerRipper", 40, 3, 44);
        Move(level, "LevelerRipper", 24, 3, 44);
        increaseterrain ripping = level["RippRay1"].GetComponent<increaseterrain>();
        Assert.True(ripping.enabled);
        Assert.Equal(0, Height(level, 23, 43));
        Move(level, "DigRock1", 23.5f, 2.6f, 42.5f);
        Assert.False(ripping.enabled);
    }

    [Fact]
    public void TheDigZoneHandsEditingToTheBucketAndCountsTheDig()
    {
        Level1 level = StartAt("Excavator");
        GameObject bucket = level["Bucket"];
        Move(level, "Excavator", 24, 3, 40);
        Move(level, "Bucket", 20, 3, 44);
        Assert.True(bucket.GetComponent<increaseterrain>().enabled);
        Assert.Same(level.Terrain, bucket.GetComponent<increaseterrain>().myterrain);
        Assert.False(bucket.GetComponent<TerrainDeformer>().enabled);
        Assert.False(level["Arm"].GetComponent<BoxCollider>().enabled);
        Assert.False(level["ExcavationArea"].activeSelf);
        Assert.Equal(1, GameplayScreensHandler.DigCount);
        Move(level, "Bucket", 16, 3, 36);
        Assert.False(bucket.GetComponent<increaseterrain>().enabled);
        Assert.True(level["Arm"].GetComponent<BoxCollider>().enabled);
    }

    [Fact]
    public void TheDigCountStopsAtFiveAndALevelerGetsEditingToo()
    {
        Level1 level = StartAt("Excavator");
        for (int i = 0; i < 6; i++)
        {
            Move(level, "Bucket", 20, 3, 44);
            Move(level, "Bucket", 16, 3, 36);
        }
        Assert.Equal(5, GameplayScreensHandler.DigCount);
        StartAt("LevelerRipper", level);
        Move(level, "LevelerRipper", 20, 3, 42.5f);
        Assert.True(level["Leveler"].GetComponent<increaseterrain>().enabled);
    }

    [Fact]
    public void TheBucketStampsAnEightByFourCraterThatQuittingUndoes()
    {
        Level1 level = StartAt("Excavator");
        Move(level, "Bucket", 12, 1.5f, 30);
        float[,] heights = level.Terrain.terrainData.GetHeights(0, 0, 65, 65);
        for (int z = 27; z <= 32; z++)
            for (int x = 7; x <= 16; x++)
                Assert.Equal(z >= 28 && z < 32 && x >= 8 && x < 16 ? 0.15f : 0.2f, heights[z, x], 4);
        Engine.Quit();
        Assert.Equal(0.2f, Height(level, 12, 30));
    }

    [Fact]
    public void TheMarkerSitsDistanceTowardTheTargetUntilThePlayerIsNearer()
    {
        Level1 level = Start();
        Engine.Run(0.1f);
        GameObject marker = GameObject.Find("MidPointMarker(Clone)");
        SpriteRenderer target = level["ParkingArea"].GetComponent<SpriteRenderer>();
        Assert.Equal(new Vector3(8, 3, 23), marker.transform.position);
        Assert.True(marker.GetComponent<SpriteRenderer>().enabled);
        Assert.False(target.enabled);
        Move(level, "SnowPlow", 8, 3, 42);
        Assert.False(marker.GetComponent<SpriteRenderer>().enabled);
        Assert.True(target.enabled);
    }

    [Fact]
    public void ParkingFillsTheBarAndCompletesTheTaskOnce()
    {
        Level1 level = StartAt("Truck");
        Move(level, "Truck", 8, 3, 56, 3);
        Assert.True(level["ParkingFill"].activeSelf);
        Assert.InRange(level["ParkingFill"].GetComponent<Image>().fillAmount, 0.7f, 0.85f);
        Engine.Run(2.5f);
        Assert.True(level["LevelerRipper"].activeSelf);
        Assert.False(level["ParkingArea"].activeSelf);
        Assert.False(level["ParkingFill"].activeSelf);
        Engine.Run(2);
        Assert.True(level["LevelerRipper"].activeSelf);
    }

    [Fact]
    public void TheCharacterPicksUpTheBombAndPlacesItOnTheRock()
    {
        Level1 level = Start();
        GameObject bomb = level["Bomb"];
        Assert.True(level["PickButton"].activeSelf);
        level.Handler.PickButton();
        Engine.Step();
        Assert.Same(level["Hand"].transform, bomb.transform.parent);
        Assert.False(bomb.GetComponent<BoxCollider>().enabled);
        Move(level, "Dude", 56, 3, 17);
        Assert.True(level["DropButton"].activeSelf);
        level.Handler.DropButton();
        Engine.Step();
        Assert.Same(level["BombRock"].transform, bomb.transform.parent);
        Assert.Equal(level["BombRockTop"].transform.position, bomb.transform.position);
        Assert.False(level["DropButton"].activeSelf);
    }

    [Fact]
    public void DropIsNotOfferedOnARockWithoutTwoChildren()
    {
        Level1 level = Start();
        level.Handler.PickButton();
        Engine.Step();
        Move(level, "Dude", 56, 3, 17);
        Assert.True(level["DropButton"].activeSelf);
        Move(level, "Dude", 16, 3, 27);
        Assert.True(Physics.Raycast(level["Dude"].transform.position, Vector3.forward, out RaycastHit hit, 5));
        Assert.Equal("DigRock1", hit.collider.gameObject.name);
        Assert.False(level["DropButton"].activeSelf);
    }

    [Fact]
    public void ThePlowClearsTheSnowBlocksAndTheLastReportsOnce()
    {
        Level1 level = Start();
        for (int i = 1; i <= 3; i++)
            Move(level, "SnowPlow", 8, 3, 10 + 4 * i, i == 1 ? 0.5f : 2);
        for (int i = 1; i <= 3; i++)
            Assert.False(level["SnowBlock" + i].activeSelf);
        Assert.True(level["Excavator"].activeSelf);
    }

    [Fact]
    public void LevelingRippingAndRollingEndAtTheirFinishLines()
    {
        Level1 level = StartAt("LevelerRipper");
        Move(level, "LevelerRipper", 24, 3, 44);
        Move(level, "LevelerRipper", 40, 3, 44);
        Assert.Equal(0, PlayerPrefs.GetInt("LevelingTask"));
        Assert.Equal(1, PlayerPrefs.GetInt("RippingTask"));
        Assert.True(level["LevelerRipper"].activeSelf);
        Move(level, "LevelerRipper", 24, 3, 44);
        Assert.True(level["RipExit"].activeSelf);
        Move(level, "LevelerRipper", 40, 3, 32);
        Assert.True(level["RoadRoller"].activeSelf);
        Move(level, "RoadRoller", 24, 3, 44);
        Move(level, "RoadRoller", 40, 3, 44);
        Assert.True(level["Crusher"].activeSelf);
    }

    [Fact]
    public void WithLevelingAndRippingBothSetNoRippingGuideShowsAndTheFinishIgnoresTheLeveler()
    {
        Level1 level = StartAt("LevelerRipper");
        PlayerPrefs.SetInt("RippingTask", 1);
        Move(level, "LevelerRipper", 24, 3, 44);
        Assert.False(level["RippRay1"].activeSelf);
        Assert.False(level["RipExit"].activeSelf);
        Move(level, "LevelerRipper", 40, 3, 44);
        Assert.True(level["LevelExit"].activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("LevelingTask"));
    }

    [Fact]
    public void TheBucketLoadsAndDropsOnlyWithItsFlagsAndTheThirdDropFinishes()
    {
        Level1 level = StartAt("Excavator");
        GameObject load = level["Load"];
        for (int i = 1; i <= 3; i++)
        {
            Move(level, "Bucket", 14 + 2 * i, 3, 30);
            Assert.False(load.activeSelf);
            level.Handler.BucketCloseButton();
            Engine.Step();
            Assert.True(load.activeSelf);
            Assert.False(level["DigRock" + i].activeSelf);
            Move(level, "Bucket", 30, 3.5f, 30);
            Assert.True(load.activeSelf);
            level.Handler.BucketOpenButton();
            Engine.Run(1);
        }
        Assert.DoesNotContain("Error", Logged(2));
        Assert.False(level["SnowParticle"].activeSelf);
        Assert.True(level["SnowPile1"].activeSelf);
        Assert.True(level["SnowPile2"].activeSelf);
        Assert.True(level["Truck"].activeSelf);
    }

    [Fact]
    public void TheTaskZoneShowsTheCurrentMachinesGuides()
    {
        Level1 level = StartAt("Excavator");
        Move(level, "Excavator", 24, 3, 40);
        Assert.True(level["ExcavationArea"].activeSelf);
        StartAt("LevelerRipper", level);
        Move(level, "LevelerRipper", 24, 3, 44);
        Assert.True(level["LevelerRay"].activeSelf);
        Assert.True(level["LevelExit"].activeSelf);
        Engine.Run(2);
        Assert.False(level["LevelerRay"].activeSelf);
        StartAt("RoadRoller", level);
        Move(level, "RoadRoller", 24, 3, 44);
        Assert.True(level["RollerRay"].activeSelf);
    }
}
