/*
 * Builds each scene's objects in code: Register maps scene indexes to builder methods, and
 * SceneManager runs the matching builder when that scene loads. Builders create named objects,
 * attach the game's components, fill their fields and wire UI events to script methods, so
 * commands and tests can reach everything by name. Object and Add create single objects; UI,
 * ButtonTo, Menu and Ads build parts that several scenes repeat.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>Builds the game's scenes in code, from the scripts of src/, as the editor would.</summary>
public static class Scenes
{
    public static void Register()
    {
        // AddScene stores by index, so registering again replaces a builder; Level1 sits at index
        // 3, the index the tests load.
        SceneManager.AddScene(0, "MainMenu", MainMenu);
        SceneManager.AddScene(1, "LevelSelection", LevelSelection);
        SceneManager.AddScene(3, "Level1", Level1);
    }

    static void MainMenu()
    {
        Add<GameManagerS>("GameManager");
        var ui = UI();
        var menu = Object("MainMenu");
        foreach (var name in new[] { "Play", "Rate", "More" }) ButtonTo(ui, name, menu);
        ui.Tmusic = Add<Toggle>("Music", menu);
        // The handlers ignore the bool passed in and leave it to the controller to decide what
        // toggling means.
        ui.Tmusic.onValueChanged += _ => ui.ToggleMusic();
        ui.Sounds = Add<Toggle>("Sound", menu);
        ui.Sounds.onValueChanged += _ => ui.ToggleSound();
        var controller = Add<mainMainController>("MenuController");
        controller.menuPannel = Object("MenuPanel", controller.gameObject);
        // Option and selection panels start inactive, so only MenuPanel can be found at first.
        controller.optionPannel = Object("OptionPanel", controller.gameObject, false);
        controller.selectionPannel = Object("SelectionPanel", controller.gameObject, false);
        Ads();
    }

    static void LevelSelection()
    {
        var ui = UI();
        var panel = Add<LevelComplete>("LevelPanel");
        var loading = Object("Loading", null, false);
        // Every LevelComplete, the panel's and each button's, shares the same click sound, panel
        // and loading objects.
        void Wire(LevelComplete level)
        {
            level.btnSound = ui.btnSound;
            level.levelPanel = panel.gameObject;
            level.loadingPanel = loading;
        }
        Wire(panel);
        for (int number = 1; number <= 6; number++)
        {
            var button = Add<Button>(number.ToString(), panel.gameObject);
            var level = button.gameObject.AddComponent<LevelComplete>();
            Wire(level);
            // A per-iteration copy, zero-based, so button "2" calls BtnControl(1); capturing
            // number instead would give every button its final value of 7.
            int stage = number - 1;
            button.onClick += () => level.BtnControl(stage);
        }
        Add<Button>("Back", panel.gameObject).onClick += () => panel.BtnBack("back");
        Ads();
    }

    static void Level1()
    {
        // Enemies per wave for each stage; with three waves, stage 1 has 3 × 4 = 12 enemies.
        int[] waveSteps = { 3, 4, 5, 5, 6, 6 };
        var manager = Add<GameManagerS>("GameManager");
        manager.PlayerHealth = Add<Slider>("PlayerHealth");
        manager.EnemyHealth = Add<Slider>("EnemyHealth");
        manager.player = Object("Player");
        // Point i sits at (10i, 0, 5i), so Point2 is at (20, 0, 10).
        manager.PlayerPoints = Enumerable.Range(0, 6).Select(i => Object("Point" + i, null, true, new Vector3(10 * i, 0, 5 * i))).ToArray();
        var start = Add<GameStart>("GameStart");
        start.Levels = new GameObject[6];
        start.myStartSceneCamera = new Camera[6];
        start.PlayerCarCamera = new GameObject[6];
        for (int stage = 0; stage < 6; stage++)
        {
            // All six stages are built, each inactive.
            start.Levels[stage] = Object("Stage" + stage, null, false);
            var waves = Add<WaveManager>("WaveManager", start.Levels[stage]);
            waves.Waves = Enumerable.Range(0, 3).Select(w => Object("Wave" + w, waves.gameObject, false)).ToArray();
            foreach (var wave in waves.Waves)
                for (int i = 0; i < waveSteps[stage]; i++)
                {
                    var enemy = Add<EnemyDie>("Enemy", wave);
                    // Enemies stand in a row along x, one unit apart, at z = 50 + stage.
                    enemy.transform.position = new Vector3(i, 0, 50 + stage);
                    enemy.Enemy_hp = 100;
                    enemy.EnemyDead = Object("DeadEnemy", enemy.gameObject, false);
                    Add<EnemyHealthPower>("HealthBar", enemy.gameObject);
                }
            start.myStartSceneCamera[stage] = Add<Camera>("IntroCamera" + stage, null, false);
            start.PlayerCarCamera[stage] = Object("CarCamera" + stage);
        }
        var ui = UI();
        var hud = Add<HudController>("Hud");
        ButtonTo(ui, "Pause", hud.gameObject);
        hud.JoyStick = ButtonTo(ui, "JoyStick", hud.gameObject);
        start.playerJoyStick = hud.JoyStick;
        start.Player = manager.player;
        start.ShootButton = ButtonTo(ui, "Shoot", hud.gameObject);
        // The order sets the menu numbers: 0 the HUD, 1 PauseMenu, 2 GameOver, 3 LevelUp, so
        // LoadMenu 2 in the tests opens GameOver.
        manager.menues = new[]
        {
            hud.gameObject, Menu(ui, "PauseMenu", "Resume", "Retry", "Main"), Menu(ui, "GameOver", "Retry", "Main"),
            Menu(ui, "LevelUp", "Next", "Main", "Retrys"),
        };
        manager.admobInter = Ads();
    }

    /// <summary>
    /// Parenting happens before the position and active flag are set; the object joins the loaded
    /// scene when it is constructed.
    /// </summary>
    static GameObject Object(string name, GameObject parent = null, bool active = true, Vector3 position = default)
    {
        var o = new GameObject(name);
        if (parent) o.transform.parent = parent.transform;
        o.transform.position = position;
        o.SetActive(active);
        return o;
    }

    static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new() =>
        Object(name, parent, active).AddComponent<T>();

    /// <summary>
    /// The audio children are named Musix and Click because AudioSource prints its object's name,
    /// which is what the tests look for.
    /// </summary>
    static UIController UI()
    {
        var ui = Add<UIController>("UI");
        ui.Musix = Add<AudioSource>("Musix", ui.gameObject);
        ui.btnSound = Add<AudioSource>("Click", ui.gameObject);
        return ui;
    }

    static GameObject ButtonTo(UIController ui, string name, GameObject parent)
    {
        var button = Add<Button>(name, parent);
        // name is captured, so each button passes its own name to BtnControl.
        button.onClick += () => ui.BtnControl(name);
        return button.gameObject;
    }

    static GameObject Menu(UIController ui, string name, params string[] buttons)
    {
        var menu = Object(name, null, false);
        foreach (var button in buttons) ButtonTo(ui, button, menu);
        return menu;
    }

    static AdmobVNTIS_Interstitial Ads()
    {
        // The banner object is only created; just the interstitial is returned for a caller to
        // keep.
        Add<AdmobVNTIS>("AdmobVNTISObject");
        return Add<AdmobVNTIS_Interstitial>("AdmobVNTISInterstitialObject");
    }
}
