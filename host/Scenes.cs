/*
 * Builds both scenes of the build in code. Build is handed to the engine and called with a build
 * index: 0 gives the splash, any other index the game scene. Game creates the managers and camera
 * first, then calls Players, World and Canvas. Each fills public fields of the GameManager,
 * UI_Manager, Power, Sound_Manager and RuntimeRope it receives, so the scripts find the objects
 * they use. Objects are made through the small helpers Obj, Txt, Btn, Bar, With, Box and Box2D.
 * Names matter, because the host's commands find objects by name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The two scenes of the build, made in code with the values the Inspector would give them:
/// the splash (build index 0) and the game (build index 1).
/// </summary>
public static class Scenes
{
    /// <summary>The 20 levels: target, distance, time and coins.</summary>
    public static readonly (Target_Type target, float distance, float time, int coins)[] Levels =
    {
        (Target_Type.Distance, 40, 0, 0),
        (Target_Type.Coin, 0, 0, 5),
        (Target_Type.Time, 0, 20, 0),
        (Target_Type.Distance_Coin, 60, 0, 6),
        (Target_Type.Time_Coin, 0, 30, 8),
        (Target_Type.Distance_Time, 80, 40, 0),
        (Target_Type.Distance_Time_Coin, 90, 45, 10),
        (Target_Type.Distance, 120, 0, 0),
        (Target_Type.Coin, 0, 0, 12),
        (Target_Type.Time, 0, 35, 0),
        (Target_Type.Distance_Coin, 140, 0, 14),
        (Target_Type.Time_Coin, 0, 45, 16),
        (Target_Type.Distance_Time, 160, 55, 0),
        (Target_Type.Distance_Time_Coin, 180, 60, 18),
        (Target_Type.Distance, 220, 0, 0),
        (Target_Type.Coin, 0, 0, 22),
        (Target_Type.Time, 0, 50, 0),
        (Target_Type.Distance_Coin, 260, 0, 25),
        (Target_Type.Time_Coin, 0, 70, 28),
        (Target_Type.Distance_Time_Coin, 300, 90, 30),
    };

    public static void Build(int index)
    {
        if (index == 0) Splash();
        else Game();
    }

    static void Splash()
    {
        // The splash holds only LoadingScript and an Animator whose event list pairs a time in
        // seconds with a message name, here loading_show after 2 s.
        GameObject splash = Obj("splash");
        splash.AddComponent<LoadingScript>();
        splash.AddComponent<Animator>().events.Add((2f, "loading_show"));
    }

    /// <summary>
    /// Sets the parent before localPosition, so x, y and z are relative to the parent. SetActive
    /// comes last, so an object built with active false starts inactive, and everything placed
    /// beneath it is inactive in the hierarchy too.
    /// </summary>
    static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0, bool active = true)
    {
        var g = new GameObject(name);
        if (parent != null) g.transform.parent = parent;
        g.transform.localPosition = new Vector3(x, y, z);
        g.SetActive(active);
        return g;
    }

    static Text Txt(string name, Transform parent, string text = "", bool active = true)
    {
        Text t = Obj(name, parent, active: active).AddComponent<Text>();
        t.text = text;
        return t;
    }

    /// <summary>
    /// Adds listeners in argument order; the difficulty buttons pass two.
    /// </summary>
    static Button Btn(string name, Transform parent, params UnityAction[] onClick)
    {
        Button b = Obj(name, parent).AddComponent<Button>();
        foreach (UnityAction call in onClick) b.onClick.AddListener(call);
        return b;
    }

    static Slider Bar(string name, Transform parent, bool active = true) => Obj(name, parent, active: active).AddComponent<Slider>();

    /// <summary>
    /// Adds the component and configures it at once, so a lambda that captures a loop variable
    /// reads it during the iteration that made it.
    /// </summary>
    static T With<T>(GameObject g, Action<T> set) where T : Component, new()
    {
        T c = g.AddComponent<T>();
        set(c);
        return c;
    }

    /// <summary>
    /// Makes a 3D box for the host's tappable list: width, height and depth, centred centerY above
    /// the object. For example, a Building at y -5.5 with centerY 5 and height 20 reaches from
    /// -10.5 to 9.5.
    /// </summary>
    static BoxCollider Box(GameObject g, float width, float height, float depth = 1, float centerY = 0) =>
        With<BoxCollider>(g, b => { b.size = new Vector3(width, height, depth); b.center = new Vector3(0, centerY, 0); });

    /// <summary>
    /// With trigger true the 2D box is a sensor for OnTriggerEnter2D, not a solid body.
    /// </summary>
    static BoxCollider2D Box2D(GameObject g, bool trigger) => With<BoxCollider2D>(g, b => b.isTrigger = trigger);

    static void Game()
    {
        // The Sound_Manager object also carries the AudioSource and AudioListener. Its clips and
        // sprites are set here, before Canvas reads soundOnSprite for the sound button's icon.
        GameObject soundObject = Obj("Sound_Manager");
        soundObject.AddComponent<AudioSource>();
        soundObject.AddComponent<AudioListener>();
        Sound_Manager sound = soundObject.AddComponent<Sound_Manager>();
        Clips(sound);
        sound.soundOnSprite = new Sprite("sound_on");
        sound.soundOffSprite = new Sprite("sound_off");
        // Prefrences and GameManager are created before the camera and the other managers, so the
        // steps below can fill their fields.
        Prefrences prefs = Obj("Prefrences").AddComponent<Prefrences>();
        GameManager gm = Obj("GameManager").AddComponent<GameManager>();

        // The camera sits at z -10. gm keeps both the object and the Camera; lastcamera is the
        // camera Show projects through.
        GameObject cameraObject = Obj("Main Camera", z: -10);
        Camera camera = cameraObject.AddComponent<Camera>();
        cameraMove follow = cameraObject.AddComponent<cameraMove>();
        gm.MyCamera = cameraObject;
        gm.lastcamera = camera;
        // Child of the camera, 30 in front of it, with a 100 by 100 box that the GameManager holds
        // as the tutorial's background collider.
        GameObject empty = Obj("emptyCollider", cameraObject.transform, z: 30);
        gm.backgroundColliderTutorial = Box(empty, 100, 100);

        UI_Manager ui = Obj("UI_Manager").AddComponent<UI_Manager>();
        Power power = Obj("Power").AddComponent<Power>();
        RuntimeRope rope = Obj("RuntimeRope").AddComponent<RuntimeRope>();
        Obj("_ads_manager").AddComponent<_ads_manager>();

        // Built inactive, so its children are inactive in the hierarchy and serve as templates,
        // not as objects in play.
        GameObject prefabs = Obj("prefabs", active: false);
        // Rope link template with a Rigidbody2D and a HingeJoint2D; RuntimeRope also gets the
        // inactive chain root, which Show finds by name.
        GameObject link = Obj("link", prefabs.transform);
        link.AddComponent<Rigidbody2D>();
        link.AddComponent<HingeJoint2D>();
        rope.linkPrefab = link;
        rope.chainObject = Obj("chain", active: false);
        gm.endingJoint = Obj("endingJoint");
        gm.endingJoint.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;

        // Runs Players first, then World, which needs the camera's follow script, then Canvas,
        // which wires buttons to handlers of ui, gm, sound, prefs and power.
        Players(gm, ui, power);
        World(gm, power, prefabs.transform, follow);
        Canvas(gm, ui, sound, prefs, power);

        // Scene-built particles at y 8, drawn on the Sky sorting layer; Show reports whether they
        // are playing.
        GameObject particles = Obj("particles", x: 0, y: 8);
        particles.AddComponent<ParticleSystem>();
        particles.AddComponent<Renderer>();
        With<particleScript>(particles, p => { p.sortingLayerName = "Sky"; p.sortingOrder = 2; });
    }

    static void Clips(Sound_Manager s)
    {
        // Each clip gets a name and a length; the two music clips are the longest, at 60 and 90.
        AudioClip Clip(string name, float length) => new AudioClip(name, length);
        s.btnClickSound = Clip("button", 0.2f);
        s.menSound = Clip("men", 1.2f);
        s.womenSound = Clip("women", 1.1f);
        s.deathSound = Clip("death", 1.5f);
        s.ironTouchSound = Clip("iron", 0.8f);
        s.carBreakSound = Clip("car_break", 1.4f);
        s.airCraftSound = Clip("aircraft", 3f);
        s.powerUpSound = Clip("power_up", 0.5f);
        s.coinSound = Clip("coin", 0.3f);
        s.createRopeSound = Clip("rope_create", 0.3f);
        s.destroyRopeSound = Clip("rope_destroy", 0.3f);
        s.menu_music = Clip("menu_music", 60f);
        s.gamePlay_music = Clip("gameplay_music", 90f);
    }

    /// <summary>Three players, each under a parent whose intro calls helpingScript.jhz at its end.</summary>
    static void Players(GameManager gm, UI_Manager ui, Power power)
    {
        // Three characters. Every per-player array below is sized from n so the indices line up:
        // slot i of each belongs to player_(i+1).
        int n = 3;
        gm.newplayers = new GameObject[n];
        ui.players = new GameObject[n];
        ui.helie = new Transform[n];
        ui.character = new Transform[n];
        power.char_force_everyone = new GameObject[n];
        power.char_magnet_everyone = new GameObject[n];
        var wholeBodies = new GameObject[n][];
        for (int i = 0; i < n; i++)
        {
            // Parents start inactive, so no character shows until a script activates one; the
            // Animator starts disabled, with jhz listed at 3.5 s.
            GameObject parent = Obj("player_" + (i + 1), active: false);
            With<Animator>(parent, a => { a.enabled = false; a.events.Add((3.5f, "jhz")); });
            parent.AddComponent<helpingScript>();
            // Each character's helicopter sits at 16.4, 20.8 from its parent.
            ui.helie[i] = Obj("helicopter", parent.transform, 16.4f, 20.8f).transform;

            // The parts nest: shoulders under the body and hands under the shoulders, so moving
            // the body carries the rest. The body sits at -7.73, 3.07, z -1 from its parent.
            GameObject body = Obj("body", parent.transform, -7.73f, 3.07f, -1);
            GameObject torso = Obj("torso", body.transform);
            GameObject left = Obj("left_shoulder", body.transform, -0.3f, 0.5f);
            GameObject leftHand = Obj("left_hand", left.transform, 0, 0.6f);
            // The left hand is tagged PlayerHand and holds an inactive umbrella; the right hand
            // has a disabled HingeJoint2D.
            leftHand.tag = "PlayerHand";
            Obj("umbrella", leftHand.transform, 0, 0.5f, active: false);
            GameObject right = Obj("right_shoulder", body.transform, 0.3f, 0.5f);
            GameObject rightHand = Obj("right_hand", right.transform, 0, 0.6f);
            With<HingeJoint2D>(rightHand, j => j.enabled = false);
            GameObject legs = Obj("legs", body.transform, 0, -0.8f);
            // Each leg gets a solid 2D box but, not being in the whole-body list, no Rigidbody2D
            // or resetValues.
            Box2D(Obj("left_leg", legs.transform, -0.2f), false);
            Box2D(Obj("right_leg", legs.transform, 0.2f), false);
            // Power's force and magnet effects start hidden under each body.
            power.char_force_everyone[i] = Obj("force_effect", body.transform, active: false);
            power.char_magnet_everyone[i] = Obj("magnet_effect", body.transform, active: false);
            Box2D(body, false);
            left.AddComponent<HingeJoint2D>();
            right.AddComponent<HingeJoint2D>();

            // These seven parts each get resetValues and a kinematic Rigidbody2D, so gravity and
            // forces leave them in place until a script changes the body type.
            wholeBodies[i] = new[] { body, torso, left, leftHand, right, rightHand, legs };
            foreach (GameObject part in wholeBodies[i])
            {
                part.AddComponent<resetValues>();
                part.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
            }

            // gm.newplayers and ui.character point at the body and ui.players at the parent, so
            // Show's body.transform.parent.name gives player_1 to player_3.
            gm.newplayers[i] = body;
            ui.players[i] = parent;
            ui.character[i] = body.transform;
        }
        // Each whole-body list goes to its own GameManager field, one per character.
        gm.playerWholeBody = wholeBodies[0];
        gm.playerWholeBody2 = wholeBodies[1];
        gm.playerWholeBody3 = wholeBodies[2];
    }

    static GameObject Building(string name, Transform parent, float x)
    {
        // Buildings stand at y -5.5, tagged Building, with a 3D tap box and a solid 2D collider.
        GameObject b = Obj(name, parent, x, -5.5f);
        b.tag = "Building";
        Box(b, 4, 20, 2, 5);
        Box2D(b, false);
        return b;
    }

    static GameObject Trigger(string name, Transform parent, float x, float y, bool active = false)
    {
        // Inactive unless asked otherwise; the 2D box is a trigger.
        GameObject t = Obj(name, parent, x, y, active: active);
        Box2D(t, true);
        return t;
    }

    static GameObject TapTarget(string name, Transform parent, float y, bool active)
    {
        // Placed at z -2, in front of the building, with a 3 by 3 tap box; only active ones can
        // show as tappable.
        GameObject t = Obj(name, parent, 0, y, -2, active);
        Box(t, 3, 3);
        return t;
    }

    /// <summary>The tutorial buildings, the prefabs the game spawns, the background that leapfrogs and the road.</summary>
    static void World(GameManager gm, Power power, Transform prefabs, cameraMove follow)
    {
        // Three tutorial buildings under one parent: building_1 at x -2, then 10 * i - 12 gives 8
        // and 18 for buildings 2 and 3.
        Transform tutorial = Obj("tutorialBuildings").transform;
        gm.first3BuildingTutorial = tutorial;
        GameObject first = Building("building_1", tutorial, -2);
        // Only the first tutorial target starts active; the hand starts hidden.
        TapTarget("Tutorial_1", first.transform, 11.5f, true);
        Trigger("tutorialTriggerObj1", first.transform, 4, 8);
        Trigger("tutorialTriggerObj2", first.transform, 7, 8);
        Obj("hand", first.transform, 0, 10.5f, -2, false);
        gm.first_building = first;
        // Trigger numbering: building_1 holds 1 and 2, i = 2 adds 3 and 4, i = 3 adds only 5, so
        // there are five in all. For the later buildings they sit on a steps child.
        for (int i = 2; i <= 3; i++)
        {
            Transform steps = Obj("steps", Building("building_" + i, tutorial, 10 * i - 12).transform).transform;
            TapTarget("Tutorial_" + i, steps, 11.5f, false);
            Trigger("tutorialTriggerObj" + (2 * i - 1), steps, 4, 8);
            if (i == 2) Trigger("tutorialTriggerObj4", steps, 7, 8);
        }

        gm.cloneParent = Obj("clones");
        // lastBuilding starts at building_1's position, -2, -5.5.
        gm.lastBuildingTransform = Obj("lastBuilding", x: -2, y: -5.5f);
        // Adds destroySelf to a template and returns it, for everything the game spawns.
        GameObject Spawned(GameObject prefab)
        {
            prefab.AddComponent<destroySelf>();
            return prefab;
        }
        // One template per difficulty, all with the same building shape.
        gm.easy_buildings = new[] { Spawned(Building("easy_building", prefabs, 0)) };
        gm.medium_buildings = new[] { Spawned(Building("medium_building", prefabs, 0)) };
        gm.hard_buildings = new[] { Spawned(Building("hard_building", prefabs, 0)) };

        // Pickups are trigger boxes tagged by kind, with powerUps_trigger given the sound type to
        // use.
        GameObject Pickup(string name, Transform parent, string tag, SoundType soundType)
        {
            GameObject p = Obj(name, parent);
            p.tag = tag;
            Box2D(p, true);
            With<powerUps_trigger>(p, t => t.soundType = soundType);
            return p;
        }
        gm.powerUps = new[] { "Magnet", "Force", "Rocket" }.Select(n => Pickup(n, prefabs, "powerUp", SoundType.powerUp)).ToArray();
        gm.coins = new GameObject[2];
        // coins_1 holds two coins at (0,0) and (1,0), and coins_2 holds three at (0,0), (1,0.5)
        // and (2,1), because k runs to c + 1 and y is c * 0.5 * k.
        for (int c = 0; c < gm.coins.Length; c++)
        {
            gm.coins[c] = Spawned(Obj("coins_" + (c + 1), prefabs));
            for (int k = 0; k <= c + 1; k++) Pickup("coin", gm.coins[c].transform, "coin", SoundType.coin).transform.localPosition = new Vector3(k, c * 0.5f * k, 0);
        }

        // Effects are spawnable particle templates under prefabs.
        GameObject Effect(string name)
        {
            GameObject e = Obj(name, prefabs);
            e.AddComponent<ParticleSystem>();
            return Spawned(e);
        }
        power.coin_collect_effect = Effect("coin_collect_effect");
        power.magnet_collect_effect = Effect("magnet_collect_effect");
        power.force_collect_effect = Effect("force_collect_effect");
        power.rocket_collect_effect = Effect("rocket_collect_effect");
        power.earth_collide_effect = Effect("earth_collide_effect");
        power.obstracle_collide_effect = Effect("obstacle_collide_effect");
        power.char_person_collide_effect = Effect("person_collide_effect");

        // The rocket is a scene object, not a template: it starts inactive and is shared by the
        // GameManager and the camera's follow script.
        GameObject rocket = Obj("Rocket", active: false);
        rocket.AddComponent<powerUps_trigger>();
        gm.rocket = rocket;
        follow.rocket = rocket.transform;

        // Five road item templates, each a solid 2D box whose destroySelf carries a sound type,
        // none for the cone.
        var roadItems = new[] { ("man", SoundType.menSound), ("woman", SoundType.womenSound), ("pole", SoundType.ironTouchSound), ("car", SoundType.carBreakSound), ("cone", SoundType.none) }
            .Select(item =>
            {
                GameObject g = Obj(item.Item1, prefabs);
                Box2D(g, false);
                With<destroySelf>(g, d => d.soundType = item.Item2);
                return g;
            }).ToArray();

        // Two background tiles whose "collider_trigger" moves the other one ahead, and two road
        // stretches that do the same and lay road items ahead; each has the road that ends a run.
        const float width = 40;
        // Each pair starts one width apart, at x -10 and 30.
        var resets = new List<GameObject>();
        GameObject[] tiles = { Obj("background_1", x: -10, y: 2, z: 5), Obj("background_2", x: -10 + width, y: 2, z: 5) };
        GameObject[] roads = { Obj("road_1", x: -10, y: -4), Obj("road_2", x: -10 + width, y: -4) };
        for (int i = 0; i < 2; i++)
        {
            // The lambdas capture i, but With runs them at once, so tiles[1 - i] and roads[1 - i]
            // are always the other member of the pair.
            GameObject trigger = Trigger("collider_trigger", tiles[i].transform, 0, 0, true);
            With<background_trigger>(trigger, t => { t.nextObjectToMove = tiles[1 - i]; t.addNextPositionX = width; });
            resets.Add(trigger);

            // The stretch itself is a trigger, while its child road at y -0.5 is solid and has a
            // background_trigger left at its defaults.
            Box2D(roads[i], true);
            With<background_trigger>(roads[i], t => { t.nextObjectToMove = roads[1 - i]; t.addNextPositionX = width; t.roadItems = roadItems; t.cloneParent = gm.cloneParent; });
            resets.Add(roads[i]);
            GameObject road = Obj("road", roads[i].transform, 0, -0.5f);
            Box2D(road, false);
            road.AddComponent<background_trigger>();
        }
        // The reset list runs in this order: tile 1's trigger, road 1, tile 2's trigger, road 2.
        gm.backGroundResetFunc = resets.ToArray();
    }

    /// <summary>The screens: each panel with its texts, sliders and buttons wired to the scripts' handlers.</summary>
    static void Canvas(GameManager gm, UI_Manager ui, Sound_Manager sound, Prefrences prefs, Power power)
    {
        // Every panel is a child of the Canvas root and starts inactive, except the main menu;
        // Show prints each active one.
        Transform canvas = Obj("Canvas").transform;
        Transform Panel(string name, bool active = false) => Obj(name, canvas, active: active).transform;

        Transform menu = Panel("mainMenu", true);
        ui.mainMenu_panel = menu.gameObject;
        // The Gradient has top colour 1, 0.8, 0; Show prints its colours from the Text's Draw.
        With<Gradient>(Txt("title", menu, "ROPE SWING").gameObject, g => g.topColor = new Color(1, 0.8f, 0));
        Btn("play", menu, ui.playBtnClicked_mainMenu);
        Btn("characters", menu, ui.character_selection_mainmenu);
        sound.soundBtn = Btn("sound", menu, ui.soundBtnClicked);
        // The sound button's icon starts with the sound-on sprite.
        Obj("icon", sound.soundBtn.transform).AddComponent<Image>().sprite = sound.soundOnSprite;
        Btn("rateUs", menu, ui.rateUsBtnClicked_mainMenu);
        Btn("share", menu, ui.shareBtnClicked_mainMenu);
        Btn("moreGames", menu, ui.GAddi);
        Btn("scooter", menu, ui.scooter);
        Btn("privacy", menu, ui.privacyPolicyBtnclicked);
        ui.removeAdIcon = Btn("removeAds", menu, ui.removeadss).gameObject;
        ui.unlockAllLevelIcon = Btn("unlockAll", menu, ui.unlock_levels).gameObject;
        Btn("resetGame", menu, gm.Reset_Game);
        Btn("exit", menu, ui.exitBtnClicked_mainMenu);

        Transform characters = Panel("character");
        ui.character_panel = characters.gameObject;
        ui.coin_text_for_charcter_panel = Txt("coins", characters);
        ui.menu_player = new GameObject[3];
        ui.playerdetail = new GameObject[3];
        ui.playerprice = new GameObject[3];
        // For each character, the object, detail text and price text start hidden; 200 * i gives
        // prices of FREE, 200 COINS and 400 COINS.
        string[] names = { "RUNNER", "CLIMBER", "FLYER" };
        for (int i = 0; i < 3; i++)
        {
            ui.menu_player[i] = Obj("character_" + (i + 1), characters, active: false);
            ui.playerdetail[i] = Txt("detail_" + (i + 1), characters, names[i], false).gameObject;
            ui.playerprice[i] = Txt("price_" + (i + 1), characters, i == 0 ? "FREE" : (200 * i) + " COINS", false).gameObject;
        }
        // The buy buttons sit under the second and third price texts, so each shows only when its
        // price does; both call ui.buy.
        ui.buybutton1 = Btn("buy1", ui.playerprice[1].transform, ui.buy).gameObject;
        ui.buybutton2 = Btn("buy2", ui.playerprice[2].transform, ui.buy).gameObject;
        ui.selectbutton = Btn("select", characters, ui.select_mainmenu).gameObject;
        Btn("next", characters, ui.next);
        Btn("previous", characters, ui.pervs);
        Btn("characterBack", characters, ui.character_selection_back_mainmenu);

        Transform levelPanel = Panel("levels");
        ui.level_panel = levelPanel.gameObject;
        // content sits under rect and scrolRect and holds a Level_Manager of its own, besides one
        // per level button.
        Transform content = Obj("content", Obj("scrolRect", Obj("rect", levelPanel).transform).transform, active: true).transform;
        content.gameObject.AddComponent<Level_Manager>();
        gm.contentOfUnlockLevels = content.gameObject;
        ui.levels = new GameObject[Levels.Length];
        for (int i = 0; i < Levels.Length; i++)
        {
            // A fresh copy for each pass: the for variable i is a single variable for the whole
            // loop, so a lambda reading it would see 20 on every button. With level, button 3
            // calls levelsBtnClicked_level(3).
            int level = i + 1;
            Button button = Btn(level.ToString(), content, () => ui.levelsBtnClicked_level(level));
            button.gameObject.AddComponent<Image>();
            var (goal, distance, time, coins) = Levels[i];
            With<Level_Manager>(button.gameObject, l => { l.target = goal; l.distance_target = distance; l.time_target = time; l.coin_target = coins; });
            // A lock image on every level but the first.
            Obj("lock", button.transform, active: level > 1).AddComponent<Image>().sprite = new Sprite("lock");
            ui.levels[i] = button.gameObject;
        }
        // The GameManager starts with level 1's targets.
        gm.targetType = ui.levels[0].GetComponent<Level_Manager>();
        // GetChild(0) is level button 1, so the tutorial button sits inside it and calls level 0.
        Btn("TutorialBtn", content.GetChild(0), () => ui.levelsBtnClicked_level(0));
        Btn("playLevel", levelPanel, ui.playBtnClicked_level);
        Btn("difficulty", levelPanel, ui.mode_show);
        Btn("levelBack", levelPanel, ui.backBtnClick_level);

        Transform mode = Panel("mode");
        ui.mode_panel = mode.gameObject;
        string[] difficulties = { "easy", "medium", "hard" };
        for (int i = 0; i < difficulties.Length; i++)
        {
            // Copied for the same reason as level. Each button first calls
            // easyMediumHardBtnClicked with its name, then stores its index.
            int index = i;
            Btn(difficulties[i], mode, () => ui.easyMediumHardBtnClicked(difficulties[index]), () => prefs.set_difficultyTypeIndex(index));
        }
        Btn("nextMode", mode, () => gm.getNextModeType());
        Btn("previousMode", mode, () => gm.getPreviousModeType());
        Btn("nextDifficulty", mode, () => gm.getNextDifficultyType());
        Btn("previousDifficulty", mode, () => gm.getPreviousDifficultyType());
        Btn("modeBack", mode, ui.mainMenuBtnClicked_mode);

        Transform loading = Panel("loading");
        ui.loading_panel = loading.gameObject;
        ui.loadingImage = Obj("image", loading).AddComponent<Image>();
        // Eight loading sprites, loading_1 to loading_8.
        ui.loadingSprite = Enumerable.Range(1, 8).Select(i => new Sprite("loading_" + i)).ToArray();

        Transform quit = Panel("quit");
        ui.quit_panel = quit.gameObject;
        Txt("question", quit, "DO YOU WANT TO QUIT?");
        Btn("yes", quit, ui.yesBtnClicked_quit);
        Btn("no", quit, ui.noBtnClicked_quit);

        ui.tutorial_panel = Panel("tutorial").gameObject;
        ui.setting_panel = Panel("setting").gameObject;

        Transform play = Panel("gamePlay");
        ui.gamePlay_panel = play.gameObject;
        ui.distanceObject = Obj("distance", play);
        ui.distanceCover = Txt("distanceCover", ui.distanceObject.transform, "0");
        ui.timerObject = Obj("timer", play);
        ui.timer = Txt("time", ui.timerObject.transform);
        ui.coinObject = Obj("coin", play);
        ui.coinTxt = Txt("coins", ui.coinObject.transform, "0");
        // The distance slider is always shown; the three power-up sliders start hidden and belong
        // to Power.
        ui.distance_slider = Bar("progress", play);
        power.slider_megnet = Bar("magnet", play, false);
        power.slider_rocket = Bar("rocket", play, false);
        power.slider_force = Bar("force", play, false);
        Btn("pause", play, ui.pauseBtnClicked_gamePlay);
        ui.tapOnBuildingTxt = Txt("tapOnBuilding", play, "TAP ON A BUILDING", false).gameObject;

        Transform pause = Panel("pause");
        ui.pause_panel = pause.gameObject;
        Btn("resume", pause, ui.resumeBtnClicked_pause);
        Btn("restart", pause, ui.restartBtnClicked_pause);
        Btn("pauseMenu", pause, ui.mainMenuBtnClicked_pause);

        Transform fail = Panel("fail");
        ui.fail_panel = fail.gameObject;
        ui.distance_txt_fail = Txt("distance", fail);
        ui.time_txt_fail = Txt("time", fail);
        ui.coin_txt_fail = Txt("coins", fail);
        Btn("retry", fail, ui.retryBtnClicked_fail);
        Btn("failMenu", fail, ui.mainMenuBtnClicked_fail);

        Transform complete = Panel("complete");
        ui.complete_panel = complete.gameObject;
        ui.distance_txt_complete = Txt("distance", complete);
        ui.time_txt_complete = Txt("time", complete);
        ui.coin_txt_complete = Txt("coins", complete);
        Btn("nextLevel", complete, ui.nextBtnClicked_complete_new);
        // Replay reuses the fail panel's retry handler, and completeMenu reuses its menu handler.
        Btn("replay", complete, ui.retryBtnClicked_fail);
        Btn("chooseLevel", complete, ui.nextBtnClicked_complete);
        Btn("completeMenu", complete, ui.mainMenuBtnClicked_fail);

        Transform rewarded = Panel("rewarded");
        ui.rewarded_panel = rewarded.gameObject;
        ui.coins_text = Txt("coins", rewarded);
        ui.rewarde_text = Txt("video", rewarded);
        ui.rewardedStatus = Txt("status", rewarded);
        Btn("watchVideo", rewarded, ui.showRewardedVideoBtnClicked_rewarded);
        Btn("reviveCoins", rewarded, gm.Revive_at_coins);
        Btn("noThanks", rewarded, ui.noThanksBtnClicked_rewarded);

        Transform noCash = Panel("notEnoughCoins");
        ui.not_enough_coins = noCash.gameObject;
        Txt("message", noCash, "NOT ENOUGH COINS");
        Btn("cashOk", noCash, ui.nocahspasnelof);

        Transform noVideo = Panel("noRewarded");
        ui.noRewardedpanel = noVideo.gameObject;
        Txt("message", noVideo, "NO VIDEO AVAILABLE");
        Btn("ok", noVideo, ui.okBtnClicked_noRewarded);

        Transform target = Panel("tapToPlay");
        ui.target_Panel = target.gameObject;
        // The tapToPlay panel is itself the button; clicking it passes the panel to the handler.
        ui.tapToPlayBtn = target.gameObject;
        ui.TargetTxt = Enumerable.Range(1, 3).Select(i => Txt("target_" + i, target)).ToArray();
        Txt("hint", target, "TAP TO PLAY");
        Button start = target.gameObject.AddComponent<Button>();
        start.onClick.AddListener(() => ui.tapToGamePlayBtnClicked_gamePlay(target.gameObject));

        Transform rate = Panel("rateUs");
        ui.rateUspanel = rate.gameObject;
        Btn("rate", rate, ui.RateUsShow);
        Btn("later", rate, ui.RateUshide);

        Transform tutorialDone = Panel("completeTutorial");
        ui.completeTutorial_panel = tutorialDone.gameObject;
        Txt("message", tutorialDone, "TUTORIAL COMPLETE");
        Btn("completeTutorialOk", tutorialDone, ui.completeTutorialBtnClicked);

        Transform countdown = Panel("threeTwoOne");
        ui.threeTwoOne_panel = countdown.gameObject;
        // The countdown panel is also a button, and its Animator lists check_is at 0 s and
        // after_3_2_1_Go at 3 s.
        countdown.gameObject.AddComponent<helpingScript>();
        countdown.gameObject.AddComponent<Button>().onClick.AddListener(ui.threeTwoOneClickedAfterRewarded);
        Txt("tapToContinue", countdown, "TAP TO CONTINUE");
        With<Animator>(countdown.gameObject, a => { a.events.Add((0f, "check_is")); a.events.Add((3f, "after_3_2_1_Go")); });

        // The hint and banner texts sit directly under the Canvas, so Show treats any active one
        // as a panel of its own.
        ui.tutorial_extra = Txt("tutorialHint", canvas, "TAP ON THE BUILDING TO THROW THE ROPE", false).gameObject;
        ui.infoTxt = Txt("bannerInfo", canvas);
    }
}
