// The scenes that Unity's scene files would hold, built in code: scene 0 is the menu, scenes 1 to 10
// one level layout. Every inspector field that the scripts read is set here, before their Start.
using System.Collections.Generic;
using System.Linq;
using Invector.CharacterController;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;

/// <summary>
/// Every object is built through Obj, which records it in made; Load installs Build as the scene
/// builder, and Find reads back what Build made.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Holds the objects of the current build and is cleared at each Build; it lets Find reach
    /// inactive objects, which GameObject.Find skips.
    /// </summary>
    static readonly List<GameObject> made = new List<GameObject>();

    /// <summary>Loads scene n through the scripts' own SceneManager, with this class as the host's builder.</summary>
    public static void Load(int n)
    {
        // Must be set before LoadScene, which clears the old objects and then calls
        // Engine.BuildScene with n.
        Engine.BuildScene = Build;
        SceneManager.LoadScene(n);
    }

    /// <summary>
    /// An object of the current scene by name, inactive ones too (clones made later if active); a path
    /// such as CarTipPanel/PointText names a child.
    /// </summary>
    public static GameObject Find(string path)
    {
        string[] names = path.Split('/');
        // The bool test on o skips destroyed entries; an active clone, which is not in made, is
        // still found through GameObject.Find.
        GameObject g = made.FirstOrDefault(o => o && o.name == names[0]) ?? GameObject.Find(names[0]);
        // Each later segment names a direct child; a missing one makes g null, and ?. carries that
        // null through to the result.
        foreach (string child in names.Skip(1)) g = g?.transform.Find(child)?.gameObject;
        return g;
    }

    static void Build(int n)
    {
        // Cleared first, so the list holds only this scene's objects.
        made.Clear();
        // Only 0 builds the menu; any other number, 3 or 42 alike, builds the same level.
        if (n == 0) Menu();
        else Level();
    }

    /// <summary>
    /// Every scene object comes from here: y is always 0, and the tag defaults to Untagged.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = "Untagged", float x = 0, float z = 0)
    {
        GameObject g = new GameObject(name) { tag = tag };
        g.transform.parent = parent?.transform;
        g.transform.position = new Vector3(x, 0, z);
        // A new object starts active, so active: true changes nothing; an inactive object is
        // skipped by the frame loop, and its scripts don't start until it is activated.
        g.SetActive(active);
        made.Add(g);
        return g;
    }

    /// <summary>
    /// The object starts inactive with an EasyTween, so its first OpenCloseObjectAnimation shows
    /// it.
    /// </summary>
    static GameObject Tween(string name, GameObject parent = null)
    {
        GameObject g = Obj(name, parent, false);
        g.AddComponent<EasyTween>();
        return g;
    }

    static GameObject Item(string name, GameObject panel)
    {
        GameObject g = Tween(name, panel);
        // Item builds on Tween, so the item starts hidden, and PlayAnim can toggle it through its
        // EasyTween.
        g.AddComponent<PlayUIAnim>().delay = 0.1f;
        return g;
    }

    static GameObject Label(string name, GameObject parent = null)
    {
        GameObject g = Obj(name, parent);
        g.AddComponent<Text>();
        return g;
    }

    static Button Btn(string name, GameObject parent = null, bool interactable = true)
    {
        Button b = Obj(name, parent).AddComponent<Button>();
        b.interactable = interactable;
        return b;
    }

    /// <summary>A tip panel: its PointText shows the first text, and its Next button pages on.</summary>
    static GameObject PointPanel(string name, GameObject parent, string first)
    {
        GameObject panel = Obj(name, parent);
        // PointText is the child name that the car trigger's setup looks up with Transform.Find.
        Label("PointText", panel).GetComponent<Text>().text = first;
        // Next is a bare object with no Button component.
        Obj("Next", panel);
        return panel;
    }

    static AudioClip Clip(string name) => new AudioClip { name = name };

    static GameObject Loading()
    {
        // The loading screen is built inactive with the hints label as its child, so hintLoading
        // stays out of the frame loop until loading is activated.
        GameObject loading = Obj("loading", active: false);
        GameObject hints = Label("hints", loading);
        // Three hints, so ShowHints cycles through indices 0, 1, 2, 0 and so on.
        hints.AddComponent<hintLoading>().hints = new[] { "Chop trees for wood.", "Mine rocks for stone.", "Hunt deer for food." };
        return loading;
    }

    /// <summary>
    /// Fills the MainMenuController's fields before its Start. MSPanel, LSPanel and the tween
    /// panels start hidden.
    /// </summary>
    static void Menu()
    {
        GameObject main = Obj("MainMenu");
        MainMenuController mm = main.AddComponent<MainMenuController>();
        main.AddComponent<AudioSource>();
        mm.Button_Sound = Clip("ButtonSound");
        mm.MMPanel = Obj("MMPanel");
        mm.MMItems = new[] { Item("PlayBtn", mm.MMPanel), Item("RateBtn", mm.MMPanel) };
        mm.MSPanel = Obj("MSPanel", active: false);
        // Map1 and Map2 are assigned inside the initializer, so the same objects sit both in
        // MSItems and in their own fields.
        mm.MSItems = new[] { mm.Map1 = Item("Map1", mm.MSPanel), mm.Map2 = Item("Map2", mm.MSPanel) };
        mm.Map1.AddComponent<Button>();
        mm.Map2.AddComponent<Button>().interactable = false;
        mm.LSPanel = Obj("LSPanel", active: false);
        mm.LSItems = new[] { Item("BackBtn", mm.LSPanel) };
        mm.ForestLevels = Obj("ForestLevels", mm.LSPanel);
        mm.SnowLevels = Obj("SnowLevels", mm.LSPanel, false);
        // Ten buttons, Level1 to Level10, go under LSPanel, none of them interactable;
        // allLevels[0] is Level1.
        mm.allLevels = Enumerable.Range(1, 10).Select(i => Btn("Level" + i, mm.LSPanel, false).gameObject).ToArray();
        mm.FadePanel = Tween("FadePanel");
        mm.SettingsPanel = Tween("SettingsPanel");
        mm.RateUsPanel = Tween("RateUsPanel");
        mm.loading = Loading();
        mm.NG_Splash = Obj("NG_Splash");
        mm.lowQ = Btn("LowQ");
        mm.highQ = Btn("HighQ");
        mm.ExitBtn = Btn("ExitBtn");
        Obj("Exit").AddComponent<exit>();
    }

    static void Level()
    {
        // Scenes 1 to 10 all get this one layout.
        GameManager gm = Obj("GameManager").AddComponent<GameManager>();
        gm.foodRequired = gm.woodRequired = gm.stoneRequired = 2;
        // ui is the same component as gm.uicontroller. GameManager's Add methods write into its
        // three count labels, which are set just below, before any frame runs.
        UIController ui = gm.uicontroller = Obj("UIController").AddComponent<UIController>();
        ui.gameObject.AddComponent<AudioSource>();
        ui.buttonPress = Clip("ButtonPress");
        ui.controls = Obj("controls");
        ui.InGameUI = Obj("InGameUI");
        ui.woodCount_UI = Label("woodCount_UI", ui.InGameUI);
        ui.stoneCount_UI = Label("stoneCount_UI", ui.InGameUI);
        ui.foodCount_UI = Label("foodCount_UI", ui.InGameUI);
        ui.vehicleControls = Obj("vehicleControls");
        ui.steerUI_Car = Obj("steerUI_Car", ui.vehicleControls);
        ui.buttonUI_Car = Obj("buttonUI_Car", ui.vehicleControls, false);
        ui.LevelCompletePanel = Tween("LevelCompletePanel");
        ui.LevelFailedPanel = Tween("LevelFailedPanel");
        ui.PausePanel = Tween("PausePanel");
        ui.levelTitle = Tween("levelTitle");
        ui.Tutorial_Intro_Panel = Tween("Tutorial_Intro_Panel");
        ui.LevelEnd_Panel = Tween("LevelEnd_Panel");
        ui.FadePanel = Tween("FadePanel");
        // Each health bar starts hidden and holds one Image child, whose fillAmount is clamped to
        // 0..1.
        ui.TreeHealth = Obj("TreeHealth", active: false);
        ui.StoneHealth = Obj("StoneHealth", active: false);
        ui.FenceHealth = Obj("FenceHealth", active: false);
        Obj("treeHealthSlider", ui.TreeHealth).AddComponent<Image>();
        Obj("stoneHealthSlider", ui.StoneHealth).AddComponent<Image>();
        Obj("fenceHealthSlider", ui.FenceHealth).AddComponent<Image>();
        ui.people_text_UI = Label("people_text_UI");
        ui.EnterCarDoor_UI = Obj("EnterCarDoor_UI");
        ui.ExitCarDoor_UI = Obj("ExitCarDoor_UI", active: false);
        ui.ExitCarDoor_UI.AddComponent<CarDoorButton>();
        ui.loading = Loading();

        // The Player tag is what the wolf's HitObjectTags and the tutorial trigger's activatorTags
        // match.
        GameObject player = gm.player = Obj("Player", tag: "Player");
        // Starts at 100, so send Player CustomDamage 10 leaves 90.
        player.AddComponent<vTopDownController>().currentHealth = 100;
        player.AddComponent<CapsuleCollider>();
        player.AddComponent<AudioSource>();
        GameObject car = Obj("PlayerCar", tag: "PlayerCar", x: -5);
        // A plain Collider lets enter and leave pass the car as the other object; its PlayerCar
        // tag is what carTrigger's activatorTags match.
        car.AddComponent<Collider>();
        Obj("doorCollider", car);
        Obj("CarCamera").AddComponent<AudioListener>();
        GameObject audio = Obj("AudioManager");
        foreach (string sound in new[] { "TreeHit", "TreeFall", "RockHit" }) Obj(sound, audio).AddComponent<AudioSource>();

        // Bridge starts hidden and Bush shown; both trees point at these same two objects.
        GameObject bridge = Obj("Bridge", active: false), bush = Obj("Bush");
        for (int i = 1; i <= 2; i++)
        {
            // Each tree is the child of its own root: TreeRoot1 at x 5 and TreeRoot2 at x 10, both
            // at z -5.
            TreeHealth tree = Obj("Tree" + i, Obj("TreeRoot" + i, x: 5 * i, z: -5)).AddComponent<TreeHealth>();
            tree.treeHealth = 8;
            tree.isIncrementWood = true;
            tree.audioManager = audio;
            tree.enableObject = new[] { bridge };
            tree.enableAfter = new[] { TreeHealth.EnableAfter.RequiredTreesChopped };
            tree.numberOfTrees = new[] { 0 };
            tree.disableobject = new[] { bush };
            tree.disableAfter = new[] { TreeHealth.DisableAfter.NumberOfTreesChopped };
            tree.numberOfTrees1 = new[] { 1 };
        }
        StoneMine rock = Obj("Rock", x: -5, z: -5).AddComponent<StoneMine>();
        rock.stoneHealth = 10;
        rock.isIncrementStone = true;
        rock.audioManager = audio;
        // The rock lists the hidden Wall to enable and Rubble to disable, with one entry per
        // array, as the trees have.
        rock.enableObject = new[] { Obj("Wall", active: false) };
        rock.enableAfter = new[] { StoneMine.EnableAfter.RequiredStones };
        rock.numberOfStones = new[] { 0 };
        rock.disableobject = new[] { Obj("Rubble") };
        rock.disableAfter = new[] { StoneMine.DisableAfter.NumberOfStones };
        rock.numberOfStones1 = new[] { 1 };

        // Two safe points are shared by every animal: Safe1 at (10, 0, 4) and Safe2 at (14, 0, 0).
        // Safe2 also carries its own agent components.
        Transform[] safePoints = { Obj("Safe1", x: 10, z: 4).transform, Obj("Safe2", x: 14).transform };
        safePoints[1].gameObject.AddComponent<EnemyAI>();
        safePoints[1].gameObject.AddComponent<AICharacterControl>();
        safePoints[1].gameObject.AddComponent<NavMeshAgent>();
        GameObject villager = Obj("Villager", x: 8);
        villager.AddComponent<NPCScript>().animator = villager.AddComponent<Animator>();
        GameObject hunter = Obj("Hunter", x: -10, z: -10);
        RunCirclesNavMesh_alt patrol = hunter.AddComponent<RunCirclesNavMesh_alt>();
        hunter.AddComponent<EnemyAI>();
        patrol.aicc = hunter.AddComponent<AICharacterControl>();
        patrol.nma = hunter.AddComponent<NavMeshAgent>();
        hunter.AddComponent<Rigidbody>();
        // WP1 sits on the hunter's starting point (-10, 0, -10), so the route begins where it
        // stands.
        patrol.waypoint = new[] { Obj("WP1", x: -10, z: -10), Obj("WP2", x: -4, z: -10), Obj("WP3", x: -4, z: -4) };
        patrol.speed = 2;
        patrol.WaitTime = 1;

        // Blood and Meat start hidden; every animal shares Blood, and both deer share Meat.
        GameObject blood = Obj("Blood", active: false), meat = Obj("Meat", active: false);
        GameObject exitGate = Obj("ExitGate", active: false), fog = Obj("Fog");
        for (int i = 1; i <= 2; i++)
        {
            // Deer1 stands at x 10 and Deer2 at x 20; each one replaces some of the empty arrays
            // that Animal set.
            AnimalScript deer = Animal("Deer" + i, 10 * i, gm, safePoints, blood);
            deer.isFood = true;
            deer.instantiateObject = new[] { meat };
            deer.instantiateAfter = new[] { AnimalScript.EnableAfter.ThisEnemyKilled };
            deer.numberOfEnemies1 = new[] { 0 };
            deer.enableObject = new[] { exitGate };
            deer.enableAfter = new[] { AnimalScript.EnableAfter.AllEnemiesKilled };
            deer.numberOfEnemies2 = new[] { 0 };
            deer.disableobject = new[] { fog };
            deer.disableAfter = new[] { AnimalScript.DisableAfter.NumberOfEnemiesDisableAfter };
            deer.numberOfEnemies4 = new[] { 1 };
            // Only Deer1 gets partners; Deer2 and the Cow keep an empty array.
            if (i == 1) deer.partners = new[] { villager, hunter };
        }
        // The Cow, at x -20, keeps every empty array from Animal.
        Animal("Cow", -20, gm, safePoints, blood).levelFailIfKilled = true;

        GameObject wolf = Obj("Wolf", x: 3, z: 3);
        AnimalAttack bite = Obj("WolfBite", wolf).AddComponent<AnimalAttack>();
        // WildAnimal goes on the Wolf itself, while AnimalAttack sits on its WolfBite child, so
        // bite.wai links the child to its parent.
        bite.wai = wolf.AddComponent<WildAnimal>();
        bite.wai.hitting = true;
        bite.HitObjectTags = new List<string> { "Player" };
        bite.damage = 10;

        TriggerActionScript tutorial = Obj("TutorialTrigger").AddComponent<TriggerActionScript>();
        GameObject tip = Tween("TipPopup"), marker = Obj("Marker", active: false);
        tutorial.activatorTags = new List<string> { "Player" };
        tutorial.gameManager = gm;
        // Enter lists two objects with two actions and exit lists one with one, so each object
        // array matches its action array in length.
        tutorial.triggerEnterActionObjects = new[] { tip, marker };
        tutorial.trtriggerEnterActionList = new[] { TriggerActionScript.Action.Enable, TriggerActionScript.Action.Enable };
        tutorial.triggerExitActionObjects = new[] { marker };
        tutorial.trtriggerExitActionList = new[] { TriggerActionScript.Action.Disable };
        tutorial.PointText = new[] { "Walk to the trees.", "Chop them for wood.", "Build the bridge." };
        // PointText must be set first, since its element 0 seeds the panel's label; the panel
        // hangs under tip.
        tutorial.PointUI = PointPanel("TipPanel", tip, tutorial.PointText[0]);

        TriggerActionScript_Old carTrigger = Obj("CarTrigger").AddComponent<TriggerActionScript_Old>();
        carTrigger.activatorTags = new List<string> { "PlayerCar" };
        carTrigger.enableObjects = new[] { ui.ExitCarDoor_UI };
        carTrigger.disableObjects = new[] { ui.EnterCarDoor_UI };
        carTrigger.PointText = new[] { "Drive to the village.", "Get out at the door." };
        carTrigger.PointUI = PointPanel("CarTipPanel", null, carTrigger.PointText[0]);
        // AutoType goes on the PointText label, which Transform.Find finds as a direct child of
        // CarTipPanel.
        carTrigger.PointUI.transform.Find("PointText").gameObject.AddComponent<AutoType>();

        SpecialAttackZoneScript zone = Obj("SpecialZone").AddComponent<SpecialAttackZoneScript>();
        zone.targetTags = new List<string> { "Animal" };
        zone.Special_button = Btn("SpecialBtn", null, false);
        Obj("Money", x: 2).AddComponent<MoneyScript>();
    }

    static AnimalScript Animal(string name, float x, GameManager gm, Transform[] safePoints, GameObject blood)
    {
        GameObject g = Obj(name, tag: "Animal", x: x);
        AnimalScript animal = g.AddComponent<AnimalScript>();
        animal.gameManager = gm;
        animal.agentSpeed = 3;
        animal.safePoints = safePoints;
        animal.getHitAudio = new[] { Clip(name + "Hit") };
        animal.bloodParticle = blood;
        // One chained assignment gives all four fields a single empty array. Callers replace these
        // fields instead of filling them, and a zero-length array has no slots to share.
        animal.instantiateObject = animal.enableObject = animal.disableobject = animal.partners = new GameObject[0];
        g.AddComponent<HealthManager>().health = 100;
        g.AddComponent<NavMeshAgent>();
        g.AddComponent<AICharacterControl>();
        g.AddComponent<Animator>();
        g.AddComponent<AudioSource>();
        g.AddComponent<CapsuleCollider>();
        g.AddComponent<Rigidbody>();
        Obj("radarSprite", g).AddComponent<SpriteRenderer>();
        return animal;
    }
}
