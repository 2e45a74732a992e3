/*
 * Builds every object of the level by name through Make, which records each one in Objects, then
 * wires the game's components together by assigning fields directly. Build clears the engine and
 * the game's statics first and only then calls MakeScene, because each new GameObject registers
 * itself with the engine, so a reset made afterwards would drop the scene. Most vehicles and their
 * parts are placed at 8,3,8, the same spot as VehicleStart, where the handler puts whichever task
 * vehicle it activates. Program later looks objects up in Objects by these names to move them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Builds level 1 (SelectedLevel 0) in code, as its scene would hold it: the handler, the task
/// vehicles, the terrain, the zones, the props, the character, the camera and the screen. This is
/// the one place the level is made. Art is left out; the crater stamp is a plain white texture.
/// </summary>
public class Level1
{
    /// <summary>
    /// Keyed by object name; Make overwrites an earlier entry with the same name, so names are kept
    /// unique, and the indexer throws for a name never made.
    /// </summary>
    public readonly Dictionary<string, GameObject> Objects = new Dictionary<string, GameObject>();
    public GameplayScreensHandler Handler;
    public Terrain Terrain;

    public GameObject this[string name] => Objects[name];

    /// <summary>
    /// The parent is set before the position, so x, y and z are world coordinates, not offsets from
    /// the parent; with no parent the object is a root.
    /// </summary>
    GameObject Make(string name, float x, float y, float z, GameObject parent = null, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.parent = parent?.transform;
        go.transform.position = new Vector3(x, y, z);
        Objects[name] = go;
        return go;
    }

    /// <summary>
    /// A height of 0 or less gives a cube of the given size, so Box(go, 4, true, 6) gives a 4 x 6 x
    /// 4 collider; it returns the object so calls can be nested around Make.
    /// </summary>
    static GameObject Box(GameObject go, float size, bool isTrigger, float height = 0)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = new Vector3(size, height > 0 ? height : size, size);
        box.isTrigger = isTrigger;
        return go;
    }

    /// <summary>
    /// Returns the same object so it can wrap Make inline.
    /// </summary>
    static GameObject Hidden(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// Every vehicle gets a solid 2 x 1 x 2 box and a Rigidbody at 8,3,8.
    /// </summary>
    GameObject Vehicle(string name, string tag)
    {
        GameObject vehicle = Box(Make(name, 8, 3, 8, null, tag), 2, false, 1);
        vehicle.AddComponent<Rigidbody>();
        return vehicle;
    }

    /// <summary>
    /// A trigger cube tagged Rock, with a Top child half a unit up and a hidden Dust child; the
    /// children's names come from the rock's name, so each rock needs its own name to keep them in
    /// Objects.
    /// </summary>
    GameObject Rock(string name, float x, float z)
    {
        GameObject rock = Box(Make(name, x, 3, z, null, "Rock"), 1, true);
        Make(name + "Top", x, 3.5f, z, rock);
        Hidden(Make(name + "Dust", x, 3, z, rock));
        return rock;
    }

    public static Level1 Build()
    {
        Engine.Reset();
        // A run starts with the game's statics cleared, as a new process has them.
        GameplayScreensHandler.CrusherRotate = GameplayScreensHandler.Pick = GameplayScreensHandler.Drop = false;
        GameplayScreensHandler.LevelingEnd = GameplayScreensHandler.RippingEnd = GameplayScreensHandler.RollingEnd = false;
        GameplayScreensHandler.DigCount = DrillCrush.RocksDropCount = 0;
        var level = new Level1();
        level.MakeScene();
        return level;
    }

    void MakeScene()
    {
        // The handler's object is what Program sends its press messages to, and what the scripts
        // below get as their Handler or GamePlayHandler.
        GameObject handlerObject = Make("GamePlaySceneHandler", 0, 0, 0);
        Handler = handlerObject.AddComponent<GameplayScreensHandler>();
        Make("EventSystem", 0, 0, 0).AddComponent<EventSystem>();

        // The screen.
        GameObject canvas = Make("Canvas", 0, 0, 0);
        // Program reads this text after every frame to print each new objective.
        Handler.TaskText = Make("TaskText", 0, 0, 0, canvas).AddComponent<Text>();
        Handler.LevelCompleteScreen = Hidden(Make("LevelComplete", 0, 0, 0, canvas));
        GameObject parkingFill = Make("ParkingFill", 0, 0, 0, canvas);
        // The parking fill starts empty; ObjectController gets it as parkingImage.
        parkingFill.AddComponent<Image>().fillAmount = 0;

        // Ground: 64 x 64 units, 10 high, its heights at 0.2 so the surface is at y 2.
        GameObject ground = Make("Terrain", 0, 0, 0, null, "Terrain");
        Terrain = ground.AddComponent<Terrain>();
        // A resolution of 65 gives 65 x 65 height samples over 64 units, one per unit, and the
        // flat array below must match that size.
        Terrain.terrainData = new TerrainData { heightmapResolution = 65, size = new Vector3(64, 10, 64) };
        var flat = new float[65, 65];
        for (int y = 0; y < 65; y++)
            for (int x = 0; x < 65; x++)
                flat[y, x] = 0.2f;
        Terrain.terrainData.SetHeights(0, 0, flat);
        ground.AddComponent<TerrainCollider>();
        ground.AddComponent<ResetTerrainHeight>();

        // Snow plow and the level's snow blocks.
        GameObject snowBlocks = Hidden(Make("SnowBlocks", 0, 0, 0));
        for (int i = 1; i <= 3; i++)
            Box(Make("SnowBlock" + i, 8, 3, 10 + 4 * i, snowBlocks, "SnowBlock"), 1, false);
        GameObject plow = Vehicle("SnowPlow", "Player");
        // Vehicle gave it a solid box; the plow's is made a trigger.
        plow.GetComponent<BoxCollider>().isTrigger = true;
        foreach (string part in new[] { "PlowBody", "PlowBlade" })
            Make(part, 8, 3, 8, plow);
        foreach (string effect in new[] { "SnowSpray", "SnowSound" })
            Hidden(Make(effect, 8, 3, 9, plow));
        // Handler takes the handler's GameObject, not its component.
        plow.AddComponent<SnowRemover>().Handler = handlerObject;

        // Excavator: the bucket hangs from an arm and does the digging and the loading.
        GameObject excavator = Vehicle("Excavator", "Excavator");
        GameObject arm = Box(Make("Arm", 8, 4, 10, excavator), 0.5f, false);
        arm.AddComponent<EnableCollider>();
        GameObject bucket = Box(Make("Bucket", 8, 3, 11.5f, arm, "Digging"), 1, false);
        Hidden(Make("Load", 8, 3, 11.5f, bucket));
        Hidden(Make("SnowParticle", 8, 3, 11.5f, bucket));
        // An 8 x 4 texture has 32 pixels, so the colour array is 32 long, as SetPixels needs width
        // times height entries.
        var crater = new Texture2D(8, 4);
        var white = new Color[32];
        for (int i = 0; i < white.Length; i++)
            white[i] = new Color(1, 1, 1, 1);
        crater.SetPixels(white);
        TerrainDeformer deformer = bucket.AddComponent<TerrainDeformer>();
        deformer.CraterTexture = crater;
        deformer.AlphaIntensity = 0.05f;
        deformer.targetTerrain = Terrain;
        // Added disabled, like the other increaseterrain components below.
        bucket.AddComponent<increaseterrain>().enabled = false;
        bucket.AddComponent<DiggTerrainDeActive>();
        TriggerCheck loader = bucket.AddComponent<TriggerCheck>();
        loader.Handler = handlerObject;

        // The dump truck that the excavator loads, and the rocks it loads from.
        GameObject dumpTruck = Make("DumpTruck", 30, 3, 30);
        Box(Make("TruckBack", 30, 3.5f, 30, dumpTruck, "TruckBack"), 2, true).AddComponent<TruckBackControl>();
        // Two hidden piles on the dump truck, at heights 3.5 and 4.
        loader.DummySnowy = new[] { Hidden(Make("SnowPile1", 30, 3.5f, 30, dumpTruck)), Hidden(Make("SnowPile2", 30, 4, 30, dumpTruck)) };
        for (int i = 1; i <= 3; i++)
            Box(Make("DigRock" + i, 14 + 2 * i, 3, 30, null, "Rock"), 1, true);

        // Truck, the ground patch it uncovers and the parking zone with its pointer.
        GameObject truck = Vehicle("Truck", "Player");
        Box(Make("TruckBody", 8, 3, 8, truck, "Truck"), 1.5f, false);
        // The patch lies at z 40, between the start at z 8 and the parking zone at z 56.
        GameObject patch = Box(Make("GroundPatch", 8, 3, 40), 2, true);
        patch.AddComponent<MeshRenderer>().enabled = false;
        patch.AddComponent<GroundActivator>();
        // A 4 x 6 x 4 trigger, taller than it is wide.
        GameObject parking = Box(Make("ParkingArea", 8, 3, 56), 4, true, 6);
        ObjectController parkingZone = parking.AddComponent<ObjectController>();
        parkingZone.GamePlayHandler = handlerObject;
        parkingZone.parkingImage = parkingFill;
        parking.AddComponent<SpriteRenderer>();
        // The marker is made a prefab below, which keeps it and its MidPoint out of the scene: no
        // frame calls reach it and Find skips it; only copies made with Instantiate run.
        GameObject marker = Make("MidPointMarker", 0, 0, 0);
        marker.AddComponent<SpriteRenderer>();
        marker.AddComponent<MidPoint>();
        Engine.MakePrefab(marker);
        parking.AddComponent<MapPoint>().MapPointMidPoint = marker;

        // Leveler and ripper on one vehicle, with the joystick that moves their arms.
        GameObject levelerRipper = Vehicle("LevelerRipper", "Player");
        LevelRipControl arms = levelerRipper.AddComponent<LevelRipControl>();
        levelerRipper.AddComponent<CNJoystick>();
        // Box returns the object, so the leveler is made, given a collider and assigned in one
        // step.
        arms.LevelerObj = Box(Make("Leveler", 8, 3, 9.5f, levelerRipper, "Leveler"), 0.5f, false);
        arms.LevelerObj.AddComponent<increaseterrain>().enabled = false;
        arms.RipperObj = Make("Ripper", 8, 3, 6.5f, levelerRipper);
        // The four limit objects share one position and differ only in their pitch about x, set
        // below: plus and minus 30 degrees for the ripper pair, plus and minus 20 for the leveler
        // pair.
        arms.RipperLimit = Make("RipperLimit", 8, 3, 8, levelerRipper);
        arms.LowerLimit = Make("LowerLimit", 8, 3, 8, levelerRipper);
        arms.LevelerLimit = Make("LevelerLimit", 8, 3, 8, levelerRipper);
        arms.LevelerLower = Make("LevelerLower", 8, 3, 8, levelerRipper);
        arms.RipperLimit.transform.localRotation = Quaternion.Euler(30, 0, 0);
        arms.LowerLimit.transform.localRotation = Quaternion.Euler(-30, 0, 0);
        arms.LevelerLimit.transform.localRotation = Quaternion.Euler(20, 0, 0);
        arms.LevelerLower.transform.localRotation = Quaternion.Euler(-20, 0, 0);
        GameObject levelerRay = Hidden(Make("LevelerRay", 8, 2.6f, 9, levelerRipper));
        levelerRay.AddComponent<LevelerRay>();
        var rippRays = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            // Two rays, at x 7.5 and 8.5.
            rippRays[i] = Hidden(Make("RippRay" + (i + 1), 7.5f + i, 3.6f, 6.5f, levelerRipper));
            // The field named TerrainData is given the Terrain component.
            rippRays[i].AddComponent<RippingRay>().TerrainData = Terrain;
            rippRays[i].AddComponent<increaseterrain>().enabled = false;
        }

        // Road roller.
        GameObject roller = Vehicle("RoadRoller", "RoadRoller");
        GameObject rollerRay = Hidden(Make("RollerRay", 8, 2.6f, 8, roller));
        rollerRay.AddComponent<RollerRay>();

        // Crusher, its drill and the rocks it crushes.
        GameObject crusher = Box(Make("Crusher", 8, 3, 8), 3, true);
        // TotalRocks matches the two CrushRocks made below.
        crusher.AddComponent<DrillCrush>().TotalRocks = 2;
        Make("Drill", 8, 4, 8, crusher).AddComponent<RotateDrill>().speed = 180;
        for (int i = 1; i <= 2; i++)
        {
            // Rocks at x 14 and 16, z 20.
            GameObject rock = Rock("CrushRock" + i, 12 + 2 * i, 20);
            rock.AddComponent<Rigidbody>().isKinematic = true;
            rock.AddComponent<ObjectShake>();
        }

        // The task zone with its guides, the digging zone inside it and the finish lines.
        GameObject excavationArea = Hidden(Make("ExcavationArea", 20, 2.1f, 44));
        // A 12-unit trigger centred at x 24, z 44 spans x 18 to 30 and z 38 to 50; the 4-unit
        // DigZone at x 20 lies inside it, and both exits at x 40 lie outside it.
        VehicleEnterCheck guides = Box(Make("TaskZone", 24, 3, 44), 12, true, 6).AddComponent<VehicleEnterCheck>();
        guides.RippRays = rippRays;
        guides.LevelerRay = levelerRay;
        guides.RoadRollerRay = rollerRay;
        guides.ExcavatorArea = new[] { excavationArea };
        guides.Exit = Hidden(Box(Make("LevelExit", 40, 3, 44), 4, true, 6));
        guides.Exit.AddComponent<TaskCompleteChecker>();
        guides.ExitRip = Hidden(Box(Make("RipExit", 40, 3, 32), 4, true, 6));
        guides.ExitRip.AddComponent<TaskCompleteChecker>();
        deformationactivator digZone = Box(Make("DigZone", 20, 3, 44), 4, true, 6).AddComponent<deformationactivator>();
        digZone.TerrainData = Terrain;
        digZone.ExcavationArea = new[] { excavationArea };

        // The character, the bomb it carries and the rock it places it on.
        GameObject dude = Make("Dude", 56, 3, 4);
        RayCharacter character = dude.AddComponent<RayCharacter>();
        character.Hand = Make("Hand", 56.5f, 3, 4.5f, dude);
        character.PickButton = Hidden(Make("PickButton", 0, 0, 0, canvas));
        character.DropButton = Hidden(Make("DropButton", 0, 0, 0, canvas));
        // Bomb at z 10; the BombRock made next at z 20 is a full Rock, with Top and Dust.
        Box(Make("Bomb", 56, 3, 10, null, "Bomb"), 0.5f, true);
        Rock("BombRock", 56, 20);

        // The orbit camera and an obstacle on the layer it is pulled in by.
        GameObject camera = Make("MainCamera", 8, 6, 2);
        Handler.OrbitCamera = camera.AddComponent<DragMouseOrbit>();
        // 1 << 8 is 256, the bit for layer 8, the Building's layer.
        Handler.OrbitCamera.Layermask = 1 << 8;
        Box(Make("Building", 50, 3, 50), 4, false, 6).layer = 8;

        Handler.Dude = dude;
        // The handler activates vehicles by comparing names with TaskVehicles, so the order here
        // does not matter, but the names must match.
        Handler.Vehicles = new[] { plow, excavator, truck, levelerRipper, roller, crusher };
        // A single entry at index 0, the SelectedLevel that Program sets before the first frame
        // runs the handler's Start. ObjectiveText is indexed by task, so it needs one line per
        // TaskVehicles entry. The Rocks lookups work only because those rocks were made above.
        Handler.Levels = new[]
        {
            new LevelsDetails
            {
                LevelObj = snowBlocks,
                VehiclePosition = Make("VehicleStart", 8, 3, 8).transform,
                DudePosition = Make("DudeStart", 56, 3, 8).transform,
                TaskVehicles = new[] { "SnowPlow", "Excavator", "Truck", "LevelerRipper", "RoadRoller", "Crusher" },
                ObjectiveText = new[]
                {
                    "Clear the snow blocks off the road",
                    "Dig the marked ground, then load three rocks into the dump truck",
                    "Drive the truck over the ground patch and park it",
                    "Level the ground in the work zone and cross the finish line, then rip it and cross the ripping line",
                    "Roll the ground in the work zone and cross the finish line",
                    "Crush two rocks in the crusher",
                },
                ParkingArea = parking,
                Rocks = new[] { this["DigRock1"], this["DigRock2"], this["DigRock3"], this["CrushRock1"], this["CrushRock2"], this["BombRock"] },
            },
        };
    }
}
