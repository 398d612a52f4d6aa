// The part of the host that Unity's scene files would be: each scene is built in code with the
// objects, references and values that the scripts need. Private [SerializeField] fields are set by
// reflection, as Unity's loader would. Art is blank placeholders named for what they stand for.
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Each name maps to a build function that Engine.LoadSceneNow runs through Engine.Build, so
    /// the objects it makes wake together once it returns; loading an unregistered name throws
    /// KeyNotFoundException.
    /// </summary>
    public static void Register()
    {
        Engine.RegisterScene("MainScene", MainScene);
        Engine.RegisterScene("PlayScene", PlayScene);
        // The demo scene is loaded by the name Demo, not by its method's name.
        Engine.RegisterScene("Demo", DemoScene);
    }

    // Objects wake in the order they are made: MainInfo first, since PlayManager.Awake fills the
    // coins label through MainInfo.Instance.
    static void MainScene()
    {
        GameObject canvas = new GameObject("Canvas");
        MainInfo info = canvas.AddComponent<MainInfo>();
        GameObject top = Child(canvas, "Top");
        Set(info, "Coins_lab", Label(top, "Coins"));
        Set(info, "Level_lab", Label(top, "Level"));
        GameObject ability = Child(canvas, "Ability");
        Set(info, "PageBtnImage", new[] { Picture(ability, "SpeedPage"), Picture(ability, "AccelePage"), Picture(ability, "BrakePage") });
        Set(info, "PageBtnSp", new[] { Art<Sprite>("PageSelected"), Art<Sprite>("PageIdle") });
        Set(info, "Explain_lab", Label(ability, "Explain"));
        Set(info, "Buy_lab", Label(ability, "Price"));

        GameObject garagePanel = Child(canvas, "GaragePanel");
        Set(info, "Garage_Panel", garagePanel);
        Set(info, "BuyText", Label(garagePanel, "BuyCarPrice"));
        // GarageManager is a root object of its own, so deactivating the garage panel below leaves
        // it live; its public arrays are filled directly, the private ones through Set.
        GarageManager garage = new GameObject("GarageManager").AddComponent<GarageManager>();
        Image[] cars = new Image[18];
        Image[] backgrounds = new Image[18];
        Text[] names = new Text[18];
        garage.Car_Sp = new Sprite[18];
        garage.Car_Name = new string[18];
        // For i 5 this makes Slot5 holding Background, Car and Name, a sprite named Car5 and the
        // name "CAR 5"; Configures makes the same 18 cars.
        for (int i = 0; i < 18; i++)
        {
            GameObject slot = Child(garagePanel, "Slot" + i);
            backgrounds[i] = Picture(slot, "Background");
            cars[i] = Picture(slot, "Car");
            names[i] = Label(slot, "Name");
            garage.Car_Sp[i] = Art<Sprite>("Car" + i);
            garage.Car_Name[i] = "CAR " + i;
        }
        Set(garage, "Car_locking", Art<Sprite>("Lock"));
        Set(garage, "CarImage", cars);
        Set(garage, "CarBjImage", backgrounds);
        Set(garage, "CarText", names);
        // Engine.Wake and Engine.Live skip objects not active in the hierarchy, so the slots get
        // no Awake here and Host.Screen shows none of them until the panel is activated.
        garagePanel.SetActive(false);

        GameObject tips = Child(canvas, "TipsPanel");
        // With HideTime 1.5 and ShowTime left at 0, a Show ends at its first Update, while a Hide
        // runs 1.5 seconds (about 90 frames at the default 60 a second) before it deactivates the
        // panel.
        Set(tips.AddComponent<UIController>(), "HideTime", 1.5f);
        Set(info, "TipsPanel", tips);
        Set(info, "TipsText", Label(tips, "Tip"));
        tips.SetActive(false);
        GameObject unlock = Child(canvas, "UnlockPanel");
        // The reverse of the tips panel: Show runs 1 second, and Hide, with HideTime 0,
        // deactivates the panel at its next Update.
        Set(unlock.AddComponent<UIController>(), "ShowTime", 1f);
        Set(info, "UnlockPanel", unlock);
        Set(info, "UnlockImage", Picture(unlock, "Car"));
        Set(info, "UnlockText", Label(unlock, "Name"));
        unlock.SetActive(false);

        new GameObject("PlayManager").AddComponent<PlayManager>();
        Configures();
        // Host.Screen finds the car by the Player tag and reads its mesh and the texture of
        // materials[0], so it needs one material; without a Rigidbody no position or speed is
        // printed.
        GameObject car = new GameObject("Car") { tag = "Player" };
        car.AddComponent<MeshFilter>();
        car.AddComponent<MeshRenderer>().materials = new[] { Art<Material>("CarPaint") };
        car.AddComponent<MeshCollider>();
        new GameObject("Flurry").AddComponent<flurry_ini>();
    }

    static void PlayScene()
    {
        new GameObject("Game_Manager").AddComponent<Game_Manager>();
        // Objects made inside Engine.Prefab stay out of Engine.objects, so the level's road, train
        // and triggers are never woken or sent messages; only the prefab object is handed to
        // LevelManager.
        new GameObject("LevelManager").AddComponent<LevelManager>().Level_Prefab = new[] { Engine.Prefab(Level) };

        // The car's local back points down the track (+x), the way PlayerMove drives it.
        GameObject car = new GameObject("Car") { tag = "Player" };
        car.transform.localPosition = new Vector3(0f, 1.05f, 0.5f);
        car.transform.localRotation = Quaternion.Euler(0f, -90f, 0f);
        car.transform.localScale = new Vector3(1f, 0.5f, 1f);
        car.AddComponent<Rigidbody>();
        car.AddComponent<MeshFilter>();
        car.AddComponent<MeshRenderer>().materials = new[] { Art<Material>("CarPaint") };
        car.AddComponent<MeshCollider>();
        PlayerMove move = car.AddComponent<PlayerMove>();
        Set(move, "BrakeParticle", Child(car, "BrakeParticle").AddComponent<ParticleSystem>());
        car.AddComponent<PlayerGet>();
        // A trigger on the car's roof: it reaches the road only when the car has turned over.
        GameObject roof = Child(car, "Roof");
        // Through the car's y scale of 0.5, the roof's centre sits 1 × 0.5 = 0.5 above the car's
        // centre when upright and 0.5 below it when turned over.
        roof.transform.localPosition = new Vector3(0f, 1f, 0f);
        roof.transform.localScale = new Vector3(0.5f, 0.2f, 0.5f);
        roof.AddComponent<BoxCollider>().isTrigger = true;
        roof.AddComponent<RolloverCheck>();

        GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraPos>().Target = car.transform;

        GameObject canvas = new GameObject("Canvas");
        UGUICountroll ui = canvas.AddComponent<UGUICountroll>();
        GameObject top = Child(canvas, "Top");
        Set(ui, "MeterText", Label(top, "Time"));
        Set(ui, "BestMeterText", Label(top, "BestTime"));
        Set(ui, "SpeedText", Label(top, "Speed"));
        Sprite[] addition = { Art<Sprite>("AdditionOff"), Art<Sprite>("AdditionOn") };
        Set(ui, "Addition_sp", addition);
        Set(ui, "Addition_image", Picture(top, "AdditionButton", addition[0]));
        GameObject end = Child(canvas, "EndPanel");
        Set(ui, "EndPanel", end);
        Set(ui, "EndTitleText", Label(end, "Title"));
        Set(ui, "EndTipText", Label(end, "Tip"));
        Set(ui, "EndLevelText", Label(end, "Level"));
        Set(ui, "EndTimeText", Label(end, "Score"));
        Set(ui, "EndSpeedText", Label(end, "BestSpeed"));
        Set(ui, "EndRewardText", Label(end, "Reward"));
        end.SetActive(false);
        Set(ui, "Limited_Time", 30f);
        Set(ui, "WinParticle", new GameObject("Fireworks").AddComponent<ParticleSystem>());

        GameObject sound = new GameObject("SoundManager");
        SoundManager sounds = sound.AddComponent<SoundManager>();
        AudioSource engine = Child(sound, "CarSound").AddComponent<AudioSource>();
        // While it plays, Host.Screen prints "CarSound plays BrakeSound"; the Music source gets no
        // clip, so its line would end with an empty name.
        engine.clip = Art<AudioClip>("BrakeSound");
        engine.loop = true;
        Set(sounds, "AS", engine);
        Set(sounds, "BJAS", Child(sound, "Music").AddComponent<AudioSource>());
        Set(sounds, "GameOverSound", new[] { Art<AudioClip>("WinSound"), Art<AudioClip>("LoseSound"), Art<AudioClip>("FinishSound") });

        GameObject hint = Child(canvas, "NovicePanel");
        GameObject hand = Picture(hint, "Hand", Art<Sprite>("HoldToBrake")).gameObject;
        // The hand's UIController has ShowTime 1 and HideTime 0; being inside the inactive
        // NovicePanel, it gets no Update until the panel is shown.
        Set(hand.AddComponent<UIController>(), "ShowTime", 1f);
        hint.SetActive(false);
        Novice novice = new GameObject("Novice").AddComponent<Novice>();
        novice.Novice_Panel = hint;
        novice.Novice_Anim = hand;

        Configures();
        EventSystem.current = new GameObject("EventSystem").AddComponent<EventSystem>();
    }

    // The level, laid along +x: the road's top is at y 0 (0.8 in the world once LevelMake places it).
    static GameObject Level()
    {
        GameObject level = new GameObject("Level");
        // Each piece is centred at (x, y): the road, 36 long at x 15 and 0.5 high at y -0.25,
        // spans x -3 to 33 with its top at y 0.
        Piece(level, "Road", 15f, -0.25f, 36f, 0.5f, false);
        Piece(level, "Uphill", 8f, -0.25f, 3f, 0.5f, false);
        Piece(level, "Downhill", 11f, -0.25f, 3f, 0.5f, false);
        ObstacleControll train = Piece(level, "Train", 18f, -0.2f, 3f, 0.4f, false).AddComponent<ObstacleControll>();
        // The train is 3 long and 0.4 high at y -0.2, so its top is at 0; it is given positions 18
        // and 16, speed 1 and a 1 second pause at each end.
        Set(train, "Speed", 1f);
        Set(train, "FrontBack", true);
        Set(train, "StartPos", 18f);
        Set(train, "EndPos", 16f);
        Set(train, "StartPauseTime", 1f);
        Set(train, "EndPauseTime", 1f);
        // Triggers: Novice spans x -2 to 2 around the start, End spans 26 to 30, and Deathzone
        // spans x 30 to 50 and y -10 to -6, 20 deep, below and past the road's end at x 33.
        Piece(level, "Novice", 0f, 0.5f, 4f, 1f, true);
        Piece(level, "End", 28f, 0.5f, 4f, 1f, true);
        Piece(level, "Deathzone", 40f, -8f, 20f, 4f, true);
        return level;
    }

    static void DemoScene()
    {
        GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        new GameObject("Target").AddComponent<HighlightNearestFace>();
    }

    /// <summary>
    /// Both gameplay scenes call this, so each load builds fresh configuration objects; each
    /// ability array has five values and LevelUpSpend four.
    /// </summary>
    static void Configures()
    {
        AbilityConfigure ability = new GameObject("AbilityConfigure").AddComponent<AbilityConfigure>();
        ability.Speed = new float[] { 240f, 270f, 300f, 330f, 360f };
        ability.Accele = new float[] { 50f, 60f, 70f, 80f, 90f };
        ability.Brake = new float[] { 150f, 175f, 200f, 225f, 250f };
        ability.LevelUpSpend = new int[] { 100, 200, 400, 800 };
        CarConfigure cars = new GameObject("CarConfigure").AddComponent<CarConfigure>();
        cars.CarMesh = new Mesh[18];
        cars.CarMaterial = new Material[18];
        for (int i = 0; i < 18; i++)
        {
            cars.CarMesh[i] = Art<Mesh>("Car" + i);
            cars.CarMaterial[i] = Art<Material>("Car" + i);
            // Index i ties a mesh, material and texture all named Car i, as slot i's garage sprite
            // is; Host.Screen names the paint by the texture of the car's first material.
            cars.CarMaterial[i].mainTexture = Art<Texture>("Car" + i);
        }
    }

    /// <summary>
    /// The tag doubles as the object's name; x and y are the local centre, and the depth is 3, or
    /// 20 for Deathzone.
    /// </summary>
    static GameObject Piece(GameObject level, string tag, float x, float y, float length, float height, bool trigger)
    {
        GameObject piece = Child(level, tag);
        piece.tag = tag;
        piece.transform.localPosition = new Vector3(x, y, 0f);
        piece.transform.localScale = new Vector3(length, height, tag == "Deathzone" ? 20f : 3f);
        piece.AddComponent<BoxCollider>().isTrigger = trigger;
        return piece;
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        child.transform.localPosition = Vector3.zero;
        return child;
    }

    static Text Label(GameObject parent, string name)
    {
        return Child(parent, name).AddComponent<Text>();
    }

    static Image Picture(GameObject parent, string name, Sprite sprite = null)
    {
        Image image = Child(parent, name).AddComponent<Image>();
        image.sprite = sprite;
        return image;
    }

    /// <summary>
    /// Each call makes a new placeholder, so two calls with one name, such as CarPaint in both
    /// scenes, give distinct objects; T needs a public parameterless constructor.
    /// </summary>
    static T Art<T>(string name) where T : Object, new()
    {
        return new T { name = name };
    }

    static void Set(object target, string field, object value)
    {
        // GetField finds a private field only when the target's own type declares it; a misspelt
        // name gives null and this line throws NullReferenceException, and a value of the wrong
        // type throws ArgumentException.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
    }
}
