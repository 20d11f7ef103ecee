/*
 * Builds the game's three scenes in code, each one a method that Register files under its scene
 * name. Small helpers create objects with their components, parent them, hide them, register
 * prefabs and make placeholder labels, images and triggers. The builders then wire each script's
 * public fields to those objects. MainMenu sets up the money, shop, level lockers and template
 * menu, and Game sets up the camera, blood, patient, organs, instruments and thirty missions from
 * four patterns. Related arrays are given matching lengths, such as four shop items with four
 * costs and four cells.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using UnityStandardAssets.Utility;

/// <summary>
/// The build's scenes, made in code as the engine would load them from scene files: every script
/// that acts there, wired as its fields ask, with blank placeholders for art.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // Clearing first means a second Register does not add each scene again. The names match
        // the scene strings given to tgGame below.
        Engine.Scenes.Clear();
        Engine.Scenes.Add(new KeyValuePair<string, Action>("Loading", Loading));
        Engine.Scenes.Add(new KeyValuePair<string, Action>("Game", Game));
        Engine.Scenes.Add(new KeyValuePair<string, Action>("MainMenu", MainMenu));
    }

    /// <summary>
    /// Parenting through the transform builds the paths that lookups use, such as
    /// "ShopPanel/ItemCell0".
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, params Type[] components)
    {
        GameObject go = new GameObject(name, components);
        if (parent != null) go.transform.SetParent(parent.transform);
        return go;
    }

    static GameObject Hidden(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    static GameObject Prefab(GameObject go)
    {
        Engine.Prefab(go);
        return go;
    }

    /// <summary>
    /// Calls make for indices 0 to count-1 in order: Many(3, k =&gt; ...) gives three objects for k
    /// = 0, 1 and 2, usually named with that index.
    /// </summary>
    static GameObject[] Many(int count, Func<int, GameObject> make) => Enumerable.Range(0, count).Select(make).ToArray();

    static Sprite Art(string name) => new Sprite { name = name };

    static Text Label(string name, GameObject parent, string text = "")
    {
        Text t = Obj(name, parent, typeof(RectTransform)).AddComponent<Text>();
        t.text = text;
        return t;
    }

    static Image Img(string name, GameObject parent, Sprite sprite = null)
    {
        Image i = Obj(name, parent, typeof(RectTransform)).AddComponent<Image>();
        i.sprite = sprite;
        return i;
    }

    static GameObject Trigger(string name, GameObject parent = null, params Type[] components)
    {
        // The Collider is put first in the component list and then made a trigger. GetComponent
        // still finds it as the object's collider, so Body accepts trigger objects as contact
        // targets.
        GameObject go = Obj(name, parent, components.Prepend(typeof(Collider)).ToArray());
        go.GetComponent<Collider>().isTrigger = true;
        return go;
    }

    /// <summary>A physical thing on the table: collider, rigidbody and a renderer, at x, z (y 1).</summary>
    static GameObject Thing(string name, float x, float z, float scale = 1, bool kinematic = false, string tag = "Untagged")
    {
        GameObject go = Obj(name, null, typeof(Collider), typeof(Rigidbody), typeof(MeshRenderer));
        go.transform.position = new Vector3(x, 1, z);
        go.transform.localScale = Vector3.one * scale;
        // DragRigidbodyBrainScene grabs only non-kinematic rigidbodies, so a kinematic thing
        // cannot be picked up with the pointer.
        go.GetComponent<Rigidbody>().isKinematic = kinematic;
        go.tag = tag;
        return go;
    }

    static void Loading()
    {
        Obj("Loading").AddComponent<tgFakeLoading>().fakeLoadingTime = 1;
    }

    static void MainMenu()
    {
        Sprites sprites = Obj("Sprites").AddComponent<Sprites>();
        sprites.StarEnabled = Art("StarEnabled");
        sprites.StarDisabled = Art("StarDisabled");
        sprites.CellCanTake = Art("CellCanTake");
        sprites.CellCanBuy = Art("CellCanBuy");
        sprites.CellCantBuy = Art("CellCantBuy");
        sprites.MarkTaken = Art("MarkTaken");
        sprites.MarkNotTaken = Art("MarkNotTaken");

        // StartPanel stays active while the levels and shop panels start hidden; MenuPanels keeps
        // them in the order start, levels, shop.
        GameObject start = Obj("StartPanel", null, typeof(RectTransform));
        GameObject levels = Hidden(Obj("LevelsPanel", null, typeof(RectTransform)));
        GameObject shop = Hidden(Obj("ShopPanel", null, typeof(RectTransform)));

        MenuManager mm = Obj("MenuManager").AddComponent<MenuManager>();
        mm.MenuPanels = new[] { start, levels, shop };
        Text money = Label("Money", null, "0");
        mm.MoneyText = new[] { money };
        mm.loadingText = Hidden(Obj("LoadingText"));
        mm.RewardWasGivenPanel = Hidden(Obj("RewardPanel"));
        // The four item costs pair by index with the four Items, item cells, cost labels and
        // marks. The five cell costs pair with the five TakenItemCells and the five ItemsInCells
        // slots, which all start empty.
        mm.ShopItemsCosts = new[] { 300, 500, 800, 1200 };
        mm.NewCellsCosts = new[] { 0, 400, 800, 1500, 3000 };
        mm.Items = Many(4, i =>
        {
            GameObject item = Prefab(Obj("Item" + i, null, typeof(MeshRenderer)));
            item.AddComponent<ShopElementRotating>();
            return item;
        });
        mm.AllItemCells = Many(4, i => Obj("ItemCell" + i, shop, typeof(RectTransform), typeof(Image), typeof(Button)));
        // Both arrays are selected over AllItemCells, so cost label i and mark i sit under item
        // cell i: ShopPanel/ItemCell2/Price/Cost is the third cost.
        mm.ShopItemsCostsTexts = mm.AllItemCells.Select(cell => Label("Cost", Obj("Price", cell))).ToArray();
        mm.TakenItemMarks = mm.AllItemCells.Select(cell => Img("Mark", cell).gameObject).ToArray();
        mm.TakenItemCells = Many(5, i =>
        {
            GameObject cell = Obj("TakenCell" + i, shop, typeof(RectTransform), typeof(Image), typeof(Button));
            // The name Lock repeats under every cell and every locker. Since Find returns the
            // first match, a lookup needs a path such as TakenCell3/Lock.
            Obj("Lock", cell);
            return cell;
        });
        mm.ItemsInCells = new GameObject[5];

        mm.Syringe = Prefab(Obj("SyringeIcon", null, typeof(MeshRenderer)));
        mm.SupplyMarks = Many(4, i => Img("SupplyMark" + i, shop, sprites.MarkNotTaken).gameObject);
        mm.SupplyCosts = new[] { 250, 500, 500, 200 };
        mm.SupplyCostSigns = Many(4, i => Obj("SupplyCost" + i, shop));
        mm.SupplyTakenCells = Many(3, i => Obj("SupplyCell" + i, shop, typeof(RectTransform)));
        mm.SupplyItems = Many(4, i => Prefab(Obj("SupplyItem" + i, null, typeof(MeshRenderer))));
        GameObject confirm = Hidden(Obj("ConfirmPanel", null, typeof(RectTransform)));
        mm.AreYouSureYouWantToBuyItPanel = confirm;
        mm.AreYouSureItemPlace = Obj("ConfirmPlace", confirm, typeof(RectTransform));
        mm.AreYouSureItemCost = Label("ConfirmCost", confirm);
        mm.AreYouSureYouWantToBuyItText = Obj("ConfirmText", confirm);
        mm.SupplyTexts = Many(4, i => Hidden(Obj("SupplyText" + i, confirm)));

        TextDuplicator shopMoney = Obj("ShopMoneyCopy", shop).AddComponent<TextDuplicator>();
        shopMoney.Reference_Text = money;
        shopMoney.Target_Text = Label("ShopMoney", shop);

        // Levels: the ten lockers of the chosen difficulty, the stars of each difficulty and its lock.
        for (int i = 0; i < 10; i++)
        {
            // Ten lockers, Level0 to Level9, take levelIndex 0 to 9. GameManager.Win unlocks the
            // following level only while level % 10 < 9, in step with ten levels a difficulty.
            GameObject locker = Obj("Level" + i, levels, typeof(RectTransform));
            LockerLevel ll = locker.AddComponent<LockerLevel>();
            ll.levelIndex = i;
            ll.lockButton = Obj("Lock", locker);
            ll.starsDrawer = Obj("Stars", locker).AddComponent<StarsDrawer>();
            ll.starsDrawer.Stars = Enumerable.Range(0, 3).Select(k => Img("Star" + k, ll.starsDrawer.gameObject)).ToArray();
            ll.BestTime = Label("BestTime", locker);
        }
        // Each of difficulties 0 to 2 gets a star count label. Difficulty 0 has no Unlocker;
        // difficulty 1 needs 15 stars and difficulty 2 needs 35, each pointed at its own star
        // label and its own hidden EarnStars hint.
        for (int d = 0; d < 3; d++)
        {
            Text stars = Label("DifficultyStars" + d, levels);
            stars.gameObject.AddComponent<StarsEarnedInThisDifficulty>().Difficulty = d;
            if (d == 0) continue;
            Unlocker u = Obj("Unlocker" + d, levels).AddComponent<Unlocker>();
            u.Difficulty = d;
            u.StarsRequired = d == 1 ? 15 : 35;
            u.StarsEarnedOnThisDifficulty = stars.gameObject;
            u.EarnStarsToUnlock = Hidden(Obj("EarnStars" + d, levels));
            u.StarsRequredPopUpHintText = Label("StarsRequired", u.EarnStarsToUnlock);
        }

        // The template's menu: level picker, options with the sound button and slider.
        tgGame game = Obj("tgGame").AddComponent<tgGame>();
        game.strSceneMainMenu = "MainMenu";
        game.strSceneGame = "Game";
        // levelMax 6 matches the six level buttons below, numbered 1 to 6 by Enumerable.Range(1,
        // 6), while the lockers above count from 0.
        game.levelMax = 6;
        game.popupMainMenu = start;
        game.popupLevels = levels;
        game.popupOptions = Hidden(Obj("OptionsPopup", null, typeof(RectTransform)));
        game.imgSoundBtn = Img("SoundButton", game.popupOptions);
        game.spSoundOn = Art("SoundOn");
        game.spSoundOff = Art("SoundOff");
        // "slide SoundSlider 0.5" reaches this slider only while the options popup is active,
        // because Find skips objects whose parent is hidden.
        game.sliderSound = Obj("SoundSlider", game.popupOptions, typeof(RectTransform)).AddComponent<Slider>();
        game.levelBtns = Enumerable.Range(1, 6).Select(n =>
        {
            GameObject b = Obj("LevelButton" + n, levels, typeof(RectTransform), typeof(Image), typeof(Button));
            tgLevelBtn btn = b.AddComponent<tgLevelBtn>();
            btn.nLevel = n;
            btn.text = Label("Label", b);
            btn.imgBtn = Art("LevelButton");
            btn.imgBtnLocked = Art("LevelButtonLocked");
            btn.stars = Many(3, k => Obj("On" + k, b));
            btn.starsLocked = Many(3, k => Obj("Off" + k, b));
            return btn;
        }).ToArray();

        Obj("RewardAd").AddComponent<RewardTest>().prefabAds = Prefab(Obj("AdPopup", null, typeof(RectTransform)));
        ShowLoadingAdsSign sign = Obj("AdsSign").AddComponent<ShowLoadingAdsSign>();
        sign.LoadingAds = Hidden(Obj("LoadingAds", sign.gameObject));
        ShowShopFromScene fromScene = Obj("ShowShopFromScene").AddComponent<ShowShopFromScene>();
        fromScene.ShopWindow_ToShow = shop;
        fromScene.NotShop_ToDisable = Obj("Logo", start);
        fromScene.StartPanel_ToDisable = start;
        fromScene.mm = mm;
        fromScene.DisableThings = new[] { Obj("RateButton", start) };
        fromScene.EnableThings = new[] { Hidden(Obj("ShopBackButton", shop)) };
        Obj("Links").AddComponent<OpenURL>();
        Obj("YoutubeButton").AddComponent<YoutubeButton>();

        GameObject play = Obj("PlayButton", start, typeof(RectTransform));
        // The cast relies on PlayButton having been created with a RectTransform; without one, the
        // cast would throw.
        play.AddComponent<PeriodicalScaling>().rect = (RectTransform)play.transform;
        GameObject swipe = Obj("SwipeHint", start, typeof(RectTransform));
        gSwipe sw = swipe.AddComponent<gSwipe>();
        sw.rotator = swipe.transform;
        sw.speed = 2;
    }

    /// <summary>
    /// Index i also becomes the OrganType value through the casts in Game and Organ, so this order
    /// decides each organ's type: 0 Brain, 1 Heart, 2 Lungs, 3 Stomach, 4 Liver.
    /// </summary>
    static readonly string[] organs = { "Brain", "Heart", "Lungs", "Stomach", "Liver" };

    static void Game()
    {
        // The MainCamera tag is what Camera.main finds, and both the point command and
        // DragRigidbodyBrainScene use it. Placed at (0, 10, 0) and turned 90 degrees about x, the
        // camera looks straight down.
        GameObject cameraObject = Obj("Camera", null, typeof(Camera));
        cameraObject.tag = "MainCamera";
        cameraObject.transform.position = new Vector3(0, 10, 0);
        cameraObject.transform.rotation = Quaternion.Euler(90, 0, 0);
        gCameraController_x cam = cameraObject.AddComponent<gCameraController_x>();
        cam.xMin = -5;
        cam.xMax = 5;
        // Each area gets four zoom points at heights 16, 13, 10 and 7 (16 - 3k), all looking down.
        // Zoom("Chest", 0) gives ChestZoom0 at (0, 16, 0) through ChestZoom3 at (0, 7, 0).
        Transform[] Zoom(string area, float z) => Enumerable.Range(0, 4).Select(k =>
        {
            Transform t = Obj(area + "Zoom" + k).transform;
            t.position = new Vector3(0, 16 - 3 * k, z);
            t.rotation = Quaternion.Euler(90, 0, 0);
            return t;
        }).ToArray();
        cam.PointsHead = Zoom("Head", 0.5f);
        cam.PointsChest = Zoom("Chest", 0);
        cam.PointsBelly = Zoom("Belly", -0.5f);
        cam.PointsEverything = Zoom("Everything", -1);
        cam.fallingGroundParticles = Hidden(Obj("FallingGround"));
        UnderDrugs drugs = cameraObject.AddComponent<UnderDrugs>();
        drugs.vignetteAndChromaticAbberation = cameraObject.AddComponent<VignetteAndChromaticAberration>();
        drugs.vignetteAndChromaticAbberation.enabled = false;
        drugs.gcamera = cam;
        DragRigidbodyBrainScene dragger = cameraObject.AddComponent<DragRigidbodyBrainScene>();
        GameObject rig = Obj("CameraRig");
        rig.transform.position = new Vector3(0, 10, 0);
        rig.AddComponent<gCameraController>().camBounds = new Rect(-3, 0, 6, 0);

        tgGame game = Obj("tgGame").AddComponent<tgGame>();
        game.isDebugMode = true;
        game.strSceneMainMenu = "Loading";
        game.strSceneGame = "Game";
        game.levelMax = 29;
        // GameManager.Start sets this bar's max from bloodLevel, and Update writes the remaining
        // blood to it while play goes on, so with 5000 the bar starts full at 5000.
        game.healthBar = Obj("HealthBar", null, typeof(RectTransform), typeof(Image)).AddComponent<tgBar>();
        game.popupPause = Hidden(Obj("PausePopup", null, typeof(RectTransform)));
        game.popupShop = Hidden(Obj("ShopPopup", null, typeof(RectTransform)));
        game.popupWin = Hidden(Obj("WinPopup", null, typeof(RectTransform)));
        game.popupLose = Hidden(Obj("LosePopup", null, typeof(RectTransform)));
        // Three on and three off stars sit under the win popup, matching the one to three stars
        // GameManager.Win passes to WinWithStars.
        game.starsOn = Many(3, k => Obj("StarOn" + k, game.popupWin));
        game.starsOff = Many(3, k => Obj("StarOff" + k, game.popupWin));
        tgShowHide showHide = Obj("HudButtons").AddComponent<tgShowHide>();
        showHide.menu = new[] { game.popupPause, game.popupShop };
        showHide.btn1 = Hidden(Obj("ResumeButton", showHide.gameObject));
        showHide.btn2 = Hidden(Obj("HomeButton", showHide.gameObject));

        GameManager gm = Obj("GameManager").AddComponent<GameManager>();
        // gm.game must be set, since GameManager.Start reads game.healthBar. No bleed rate is set
        // here, so bloodLevelDelta starts at 0 until ChangeBloodLevelDelta adds to it.
        gm.bloodLevel = 5000;
        gm.game = game;
        gm.BloodPrefab = Prefab(Obj("Blood", null, typeof(MeshRenderer)));

        // The patient: organs in their slots (a second slot of each type is free), new ones on the tray.
        GameObject body = Thing("Body", 0, 0, 2, true, "person");
        // Thing places everything at height 1, so the body is moved again to sink it to y -1.
        body.transform.position = new Vector3(0, -1, 0);
        // Each row follows the organs order: the installed organ's x and z, then the free slot's x
        // and z. For the heart row {0, 0, 0, -1.2}, slot 0 is (0, 1, 0), where the old heart sits,
        // and slot 1 is (0, 1, -1.2).
        float[][] slots = { new[] { -4f, 0, -4, -1.2f }, new[] { 0f, 0, 0, -1.2f }, new[] { 0f, 1.5f, 1.2f, 1.5f }, new[] { 3f, 0, 3, -1.2f }, new[] { 3f, 1.5f, 4.2f, 1.5f } };
        AllOrgansCorrectPlaces places = Obj("AllOrgansCorrectPlaces").AddComponent<AllOrgansCorrectPlaces>();
        places.AllPlaces = new AllOrgansCorrectPlaces.Places[organs.Length];
        GameObject[] old = new GameObject[organs.Length], fresh = new GameObject[organs.Length];
        for (int i = 0; i < organs.Length; i++)
        {
            places.AllPlaces[i] = new AllOrgansCorrectPlaces.Places { organType = (AllOrgansCorrectPlaces.OrganType)i };
            places.AllPlaces[i].places = Enumerable.Range(0, 2).Select(k =>
            {
                Transform t = Obj(organs[i] + "Slot" + k).transform;
                t.position = new Vector3(slots[i][2 * k], 1, slots[i][2 * k + 1]);
                return t;
            }).ToArray();
            // Old organs lie kinematic on slot 0, so the pointer cannot drag them. New ones lie
            // loose on the tray at x = -4 + 2i, z = -4, which puts NewBrain at -4 and NewLiver at
            // 4.
            old[i] = Organ(organs[i], slots[i][0], slots[i][1], true, i);
            fresh[i] = Organ("New" + organs[i], -4 + 2 * i, -4, false, i);
        }

        // The scalpel and syringe share the tag inst, which gHair's canCrashBy names below; the
        // clipper has a tag of its own.
        GameObject scalpel = Thing("Scalpel", -2, 4, 0.6f, false, "inst");
        scalpel.AddComponent<InstrumentToTop>();
        scalpel.AddComponent<AudioSource>();
        scalpel.AddComponent<OrganSND>();
        Thing("Clipper", -4, 4, 0.6f, false, "mashinka").AddComponent<InstrumentToTop>();
        GameObject syringe = Thing("Syringe", 2, 4, 0.6f, false, "inst");
        // The needle is a trigger child with local scale 0.5, so it is 0.3 across in the world
        // under the syringe's 0.6.
        GameObject needle = Trigger("Needle", syringe);
        needle.transform.localScale = Vector3.one * 0.5f;
        GameObject anaesthetised = Hidden(Obj("AnaesteticText", null, typeof(TextMesh)));
        anaesthetised.GetComponent<TextMesh>().text = "Anaesthetised!";
        anaesthetised.AddComponent<TextLookingInCamera>();
        needle.AddComponent<SyringeInjection>().AnaesteticText = anaesthetised;

        GameObject head = Thing("Head", -5.5f, 0, 1.6f, true);
        HeadBehaviour hb = head.AddComponent<HeadBehaviour>();
        hb.gm = gm;
        hb.EyesOpen = new Texture { name = "EyesOpen" };
        hb.EyesClose = new Texture { name = "EyesClose" };
        head.AddComponent<gHeadMover>();
        GameObject hair = Thing("Hair", -5.5f, 1.3f, 0.8f, true);
        gHair gh = hair.AddComponent<gHair>();
        gh.canCrashBy = "inst";
        gh.maxForce = 1;
        gh.bloodDelta = 20;
        hair.AddComponent<HairIsNotKinematicAnymore>().Hair_rb = Enumerable.Range(0, 3).Select(k =>
        {
            Rigidbody strand = Obj("Strand" + k, hair, typeof(Rigidbody)).GetComponent<Rigidbody>();
            strand.isKinematic = true;
            return strand;
        }).ToArray();
        GameObject headZone = Obj("HeadZone");
        headZone.transform.position = head.transform.position;
        headZone.AddComponent<HeadZone>().dragger = dragger;

        MissionController mc = Obj("missionController").AddComponent<MissionController>();
        // The mask is a loose Thing the pointer can drag. Its place is a trigger with a renderer
        // next to the head at (-5.5, 1, -1.3).
        GameObject mask = Thing("Mask", 4, 4, 0.8f);
        GameObject maskPlace = Trigger("MaskPlace", null, typeof(MeshRenderer));
        maskPlace.transform.position = new Vector3(-5.5f, 1, -1.3f);
        MaskConnection mcon = maskPlace.AddComponent<MaskConnection>();
        mcon.mask = mask;
        mcon.mc = mc;
        mcon.mr = maskPlace.GetComponent<MeshRenderer>();
        mcon.Head = head;

        GameObject napkin = Thing("Napkin", -4, 1.4f, 1, true);
        napkin.GetComponent<Collider>().enabled = false;
        NapkinAndButtons nb = napkin.AddComponent<NapkinAndButtons>();
        nb.Napkin = napkin;
        nb.Button1 = Thing("NapkinButton1", -4.6f, 2.4f, 0.6f, true);
        nb.Button2 = Thing("NapkinButton2", -3.4f, 2.4f, 0.6f, true);
        nb.mainCamera = cameraObject.GetComponent<Camera>();
        nb.gm = gm;
        nb.mc = mc;
        nb.HeShouldWearMask_Text = Hidden(Label("MaskWarning", null, "He should wear a mask").gameObject);

        GameObject healZone = Trigger("HealZone");
        // HealZone is a trigger over the patient. The three loose items beside it carry tags equal
        // to their names: HealthPack, HealthMini and BurgerBomb.
        healZone.transform.position = new Vector3(1, 1, 0.5f);
        healZone.AddComponent<HealsAndBombs>();
        Thing("HealthPack", 5.5f, -2, 0.8f, false, "HealthPack");
        Thing("HealthMini", 5.5f, 0, 0.8f, false, "HealthMini");
        Thing("BurgerBomb", 5.5f, 2, 0.8f, false, "BurgerBomb");

        // Missions, one a level index, from four patterns: the chest, the belly under anaesthetic,
        // the head under a mask, and everything against the timer of doom.
        string[] tasks = { "Replace the heart", "Anaesthetise the stomach and the liver, then replace the stomach", "Put the mask on, then replace the brain", "Replace the liver before the time runs out" };
        Text timeLeft = Label("TimeLeft", null);
        timeLeft.gameObject.SetActive(false);
        mc.mission = new GameObject[30];
        mc.missionCanvasPanels = new GameObject[30];
        mc.missionInfo = new GameObject[0];
        mc.TabletText = Label("Tablet", null);
        for (int level = 0; level < 30; level++)
        {
            // level % 4 picks the pattern, and the organ index for each pattern is heart, stomach,
            // brain, liver. Level 5 gives pattern 1: the belly and the stomach, with the old
            // stomach and old liver to anaesthetise and the area at x 3 scaled 5. Level 7 gives
            // pattern 3: everything and the liver, with the area scaled 14 and the timer of doom.
            int pattern = level % 4, organ = new[] { 1, 3, 0, 4 }[pattern];
            GameObject area = Hidden(Trigger("Mission" + level));
            area.transform.position = new Vector3(new[] { 0, 3, -4.5f, 0 }[pattern], 1, 0.5f);
            area.transform.localScale = Vector3.one * (pattern == 3 ? 14 : 5);
            gMission m = area.AddComponent<gMission>();
            m.missionArea = new[] { gMission.MissionArea.Chest, gMission.MissionArea.Belly, gMission.MissionArea.Head, gMission.MissionArea.Everything }[pattern];
            // GameManager.Win reads the current mission's time. With 40 it gives 3 stars for up to
            // 40 seconds of play, 2 for up to 80, and 1 beyond that.
            m.time = 40;
            m.WrongOrgans = new List<GameObject> { old[organ] };
            m.CorrectOrgans = new List<GameObject> { fresh[organ] };
            m.AnaesteticTarget = pattern == 1 ? new List<GameObject> { old[organ], old[4] } : new List<GameObject>();
            m.MaskRequired = pattern == 2;
            // The four new organs a mission does not need go into its disabled list. The napkin
            // and both its buttons join them in every pattern except the mask one.
            m.DisabledObjects = fresh.Where((g, i) => i != organ).ToList();
            if (pattern != 2) m.DisabledObjects.AddRange(new[] { napkin, nb.Button1, nb.Button2 });
            m.TimerOfDoomEnabled = pattern == 3;
            m.TimeLeft = 60;
            m.TimeLeft_Text = timeLeft;
            mc.mission[level] = area;
            // Panel text is chosen from tasks by pattern, so levels 0, 4, 8 and so on read
            // "Replace the heart".
            mc.missionCanvasPanels[level] = Hidden(Label("MissionPanel" + level, null, tasks[pattern]).gameObject);
        }

        GameObject bondage = Obj("Bondage", null, typeof(ConfigurableJoint));
        bondage.GetComponent<ConfigurableJoint>().connectedBody = body.GetComponent<Rigidbody>();
        PlayerPrefsActivator activator = bondage.AddComponent<PlayerPrefsActivator>();
        // The activator is keyed to the PlayerPref bondage with value 1, which the host command
        // "set bondage 1" writes.
        activator.PlayerPref = new[] { "bondage" };
        activator.PlayerPrefValue = new[] { 1 };
        bondage.AddComponent<SpringAmplificator>();

        // Small effects.
        ObjectGlow glow = Obj("Glow").AddComponent<ObjectGlow>();
        glow.Rend = new Renderer[] { scalpel.GetComponent<MeshRenderer>(), syringe.GetComponent<MeshRenderer>() };
        glow.BasicColor = Color.white;
        glow.TargetColor = new Color(1, 1, 0);
        GameObject grid = Obj("Grid", null, typeof(MeshRenderer));
        GridColorizator gc = grid.AddComponent<GridColorizator>();
        gc.meshRenderer = grid.GetComponent<MeshRenderer>();
        gc.Transparent = new Color(1, 1, 1, 0);
        gHeart heart = Obj("Heartbeat").AddComponent<gHeart>();
        heart.img = (RectTransform)Obj("HeartIcon", heart.gameObject, typeof(RectTransform)).transform;
        heart.heartNum = 60;
        GameObject fader = Obj("Fader", null, typeof(RectTransform), typeof(Image));
        fader.AddComponent<gFader>().img = fader.GetComponent<Image>();
        Label("ReadMe", null, "Drag the organs with the mouse").gameObject.AddComponent<ReadMeAndIDisappear>();
        GameObject ambient = Obj("Ambient", null, typeof(AudioSource));
        RandomAmbientSounds sounds = ambient.AddComponent<RandomAmbientSounds>();
        sounds.audioSource = ambient.GetComponent<AudioSource>();
        sounds.ClipsToPlay = new[] { new AudioClip { name = "Ambient0" }, new AudioClip { name = "Ambient1" } };
        GameObject pointer = Obj("Pointer", null, typeof(TextMesh));
        Pointer hint = pointer.AddComponent<Pointer>();
        hint.text = pointer.GetComponent<TextMesh>();
        hint.arrow = Obj("Arrow", pointer);
        // The pointer hint starts while the scene is still being built, aimed at the scalpel's
        // rigidbody and its position (-2, 1, 4).
        hint.StartAnim("Take the scalpel", scalpel.GetComponent<Rigidbody>(), scalpel.transform.position);
    }

    static GameObject Organ(string name, float x, float z, bool placed, int type)
    {
        // A placed organ is kinematic on its slot. A loose one can be dragged, and on release the
        // drag calls TouchRelease on the OrganAutoPlacer that is given the organ's type here.
        GameObject organ = Thing(name, x, z, 1, placed);
        organ.AddComponent<OrganAutoPlacer>().organType = (AllOrgansCorrectPlaces.OrganType)type;
        gOrgans g = organ.AddComponent<gOrgans>();
        g.CanBlood = true;
        g.bloodDelta = 50;
        organ.AddComponent<AudioSource>();
        organ.AddComponent<OrganSND>();
        return organ;
    }
}
