/*
 * Builds each scene by name when Engine.Load asks for it, making the objects its scripts find by
 * name or tag and adding those scripts. The play scenes share one builder. It creates tagged bars,
 * a tagged player, animal prefabs and task prefabs. Where two scripts must hold the same object,
 * Wire replaces whatever a field already holds with that shared object. Prefab and Task build
 * their objects in the scene and then hand the whole tree to Engine.Asset, which takes it out of
 * the scene and keeps it under its name.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fills each scene that src/ names with the objects its scripts look up by name or tag and the
/// scripts it carries, and makes the prefabs. Everything else comes from the engine stand-in's
/// blank placeholders; only references that must be the same object are wired here.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Engine.Load has already cleared the previous scene, so an unknown name logs and leaves an
    /// empty scene.
    /// </summary>
    public static void Build(string name)
    {
        switch (name)
        {
            case "FirstLoad":
                new GameObject("FirstLoad").AddComponent<FirstLoad>();
                // Text and FontsAlpha sit on the same object, because AddComponent returns the
                // Text and its gameObject takes the second script.
                new GameObject("splashText").AddComponent<Text>().gameObject.AddComponent<FontsAlpha>();
                break;
            case "Menu":
                BuildMenu();
                break;
            case "Loading":
                // Both loading scenes share the same progress UI and differ only in the script
                // added to Loader.
                BuildLoading().AddComponent<LoadScene>();
                break;
            case "LoadLvMode":
                BuildLoading().AddComponent<LoadLvMode>();
                break;
            case "GameScene":
                BuildPlay();
                // GameScene adds GenerateTasks to the shared play objects; LevelMode adds the
                // level objects instead.
                new GameObject("GenerateTasks").AddComponent<GenerateTasks>();
                break;
            case "LevelMode":
                BuildPlay();
                BuildLevel();
                break;
            default:
                Debug.Log("no scene " + name);
                break;
        }
    }

    static T Add<T>(string name) where T : Component
    {
        // Each component gets its own new object, so the name is what GameObject.Find matches.
        return new GameObject(name).AddComponent<T>();
    }

    // Points a script's field at a shared object and drops the blank placeholder it held.
    static void Wire<T>(ref T field, T value) where T : Object
    {
        // When the old value is a component, its whole holder object is destroyed, so that object
        // leaves the scene too. Call this after AddComponent, so the value being destroyed is the
        // one the field held before wiring.
        Object.Destroy(field is Component c ? c.gameObject : field);
        field = value;
    }

    static void BuildMenu()
    {
        foreach (string n in new[] { "freeModeBt", "lvModeBt", "CloseLvBgBt", "closeModeSelectBt", "lv1", "lv2", "lv3", "lv4", "lv5", "lv6" })
        {
            Add<Button>(n);
        }
        foreach (string n in new[] { "Groups", "LevelsBg", "selectLvBg" })
        {
            Add<Image>(n);
        }
        foreach (string n in new[] { "lvhp", "lvthir", "lvhug", "lvep" })
        {
            Add<Text>(n);
        }
        for (int i = 1; i <= 10; i++)
        {
            // This gives buyskin1Button through buyskin10Button.
            Add<Button>("buyskin" + i + "Button");
        }
        new GameObject("lackPos");
        new GameObject("shop");
        new GameObject("LvUpBG");
        // Locks[i] goes with the key "Level" + i: the locks of levels 2 to 6.
        GameObject[] locks = new GameObject[5];
        for (int i = 0; i < locks.Length; i++)
        {
            // i = 0 gives lockLv2 and i = 4 gives lockLv6.
            locks[i] = new GameObject("lockLv" + (i + 2));
        }
        GameObject menu = new GameObject("Menu");
        Menu m = menu.AddComponent<Menu>();
        // This is assigned before any frame runs, so Menu's Start already sees these locks.
        m.Locks = locks;
        // moneyShopUI is not wired here, so whatever object the field holds after AddComponent is
        // made inactive before the first frame.
        m.moneyShopUI.SetActive(false);
        menu.AddComponent<SkinsManager>();
        menu.AddComponent<KeFuScripts>();
    }

    static GameObject BuildLoading()
    {
        Add<Slider>("rogressbar");
        Add<Text>("progresstext");
        // Loader comes back without a script, so each caller adds its own.
        return new GameObject("Loader");
    }

    static void BuildPlay()
    {
        // The bars are found by tag: the animal scripts use FindGameObjectWithTag("hug") and
        // ("hp").
        Image hp = Bar("hp"), hug = Bar("hug"), thr = Bar("thr");
        Bar("ep");
        Image eat = Bar("eatprogress");
        Add<Text>("lvtext");
        Add<Slider>("exp");
        Add<Text>("expaddtext");
        Add<Image>("eatButton");
        new GameObject("wc1");
        new GameObject("wc2");
        GameObject[] starts = new GameObject[3];
        for (int i = 0; i < starts.Length; i++)
        {
            starts[i] = new GameObject("startPos" + (i + 1));
            // startPos1 is at (0, 0, 0), startPos2 at (20, 0, 10) and startPos3 at (40, 0, 20).
            starts[i].transform.position = new Vector3(20 * i, 0, 10 * i);
        }
        GameObject drink = new GameObject("drinkButton") { tag = "drinkbar" };
        DrinkListener listener = drink.AddComponent<DrinkListener>();
        // The same thr bar goes to HugThirsNotice below, so both scripts read and change one fill
        // amount.
        Wire(ref listener.thrProgress, thr);
        // Host and the animal scripts find the player by this tag.
        GameObject player = new GameObject("player") { tag = "Player" };
        Move move = player.AddComponent<Move>();
        move.StartPos = starts;
        // Move gets the same Image as the object tagged eatprogress.
        Wire(ref move.eatProgressBar, eat);
        // The animals find Items on this object by name in their Start.
        new GameObject("GameManager").AddComponent<Items>();
        HugThirsNotice notice = Add<HugThirsNotice>("HugThirsNotice");
        Wire(ref notice.hugBar, hug);
        Wire(ref notice.thrBar, thr);
        RandomSpawn spawn = Add<RandomSpawn>("RandomSpawn");
        Wire(ref spawn.player, player);
        // Each kind gets its own animal script and detector; the bear uses AnimalHP with Detect.
        Wire(ref spawn.pig, Prefab<Pig, DetPig>("pig"));
        Wire(ref spawn.wolf, Prefab<Wolf, DectWolf>("wolf"));
        Wire(ref spawn.goat, Prefab<Goat, DectGoat>("goat"));
        Wire(ref spawn.bull, Prefab<Bull, DectBull>("bull"));
        Wire(ref spawn.dear, Prefab<Dear, DectDear>("dear"));
        Wire(ref spawn.bear, Prefab<AnimalHP, Detect>("bear"));
        Add<HitMove>("HitMove");
        Task<Task1>(1);
        Task<Task2>(2);
        Task<Task3>(3);
        Task<Task4>(4);
        Task<Task5>(5);
        Task<Task6>(6);
        Task<Task7>(7);
    }

    static void BuildLevel()
    {
        foreach (string n in new[] { "taskNotice", "taskStateTextOk", "taskStateTextFail", "taskOverGetText" })
        {
            Add<Text>(n);
        }
        // Both state texts start at scale zero, and show prints that scale.
        GameObject.Find("taskStateTextOk").transform.localScale = Vector3.zero;
        GameObject.Find("taskStateTextFail").transform.localScale = Vector3.zero;
        Add<Image>("MissionState");
        Add<Button>("restartLvModeBt");
        Add<Button>("backLvModeMenu");
        GameObject level = new GameObject("LevelModeTarget");
        level.AddComponent<LevelModeTarget>();
        // LevelModeTarget and LvFinal share one object.
        level.AddComponent<LvFinal>();
    }

    static Image Bar(string tag)
    {
        // The name and the tag are the same, so both Find and FindGameObjectWithTag reach the bar.
        GameObject bar = new GameObject(tag) { tag = tag };
        return bar.AddComponent<Image>();
    }

    static GameObject Prefab<TAnimal, TDetector>(string kind) where TAnimal : MonoBehaviour where TDetector : MonoBehaviour
    {
        GameObject animal = new GameObject(kind) { tag = kind };
        animal.AddComponent<TAnimal>();
        animal.AddComponent<AnimalDieLogic>();
        GameObject detector = new GameObject(kind + "Detector");
        // As a child, the detector's script also gets the trigger messages that Engine sends to
        // the animal, since those go to every script under it.
        detector.transform.SetParent(animal.transform);
        detector.AddComponent<TDetector>();
        // The returned object is what Wire stores in RandomSpawn's field, and Resources.Load can
        // find it under the kind's name.
        return Engine.Asset(animal);
    }

    // task1..task7 for Resources.Load: the count text at GetChild(0).GetChild(0), the timer text
    // below it, TaskFinished and finsishText2.
    static void Task<T>(int n) where T : MonoBehaviour
    {
        GameObject task = new GameObject("task" + n);
        task.AddComponent<T>();
        // Children are made in the scene and parented first; Asset must come last, because it
        // removes the whole tree in one call.
        Transform panel = Add<Image>("panel").transform;
        panel.SetParent(task.transform);
        Transform count = Add<Text>("count").transform;
        count.SetParent(panel);
        Add<Text>("timer").transform.SetParent(count);
        Transform finished = Add<Image>("TaskFinished").transform;
        finished.SetParent(task.transform);
        Add<Text>("finsishText2").transform.SetParent(finished);
        Engine.Asset(task);
    }
}
