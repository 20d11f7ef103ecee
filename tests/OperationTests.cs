/*
 * Plays the operation scene through the Play base class. Level(n) opens a level, and text commands
 * move the pointer, press and release the mouse, press keys, run steps, and send trigger enter,
 * exit and stay events or instrument hits (target, tool, speed). Asserts read organ slot use
 * (Busy), mission state (Mission), the static Game blood and play fields, prefs and scene objects.
 * The tests cover mission setup, dragging and placing organs, bleeding and healing, anaesthetic,
 * the mask and napkin, winning, losing, the camera and the in-game menu.
 */
using System.Linq;
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using Xunit;
using Organ = AllOrgansCorrectPlaces.OrganType;

public class OperationTests : Play
{
    [Fact]
    public void LevelStartsItsMissionAreaOrgansCameraAndDrugs()
    {
        // Drugged is set before the level so its start shows the camera aberration effect and
        // clears the flag; the second Level(1) then runs without the effect.
        Do("set Drugged 1");
        Level(1);
        Assert.True(Active("Mission1") && Active("MissionPanel1"));
        Assert.False(Active("Mission0") || Active("MissionPanel0"));
        Assert.Equal("Anaesthetise the stomach and the liver, then replace the stomach", Text("Tablet"));
        // In mission 1 the old stomach is the wrong organ and the new one the correct one; the
        // heart plays no part.
        Assert.Equal(new[] { "WrongOrgan", "CorrectOrgan", "Untagged" }, new[] { Obj("Stomach").tag, Obj("NewStomach").tag, Obj("Heart").tag });
        Assert.False(Active("NewHeart") || Active("Napkin") || Active("TimeLeft"));
        Assert.Equal(1, Busy(Organ.Stomach));
        Assert.Equal("StomachSlot0", Obj("Stomach").transform.parent.name);
        gCameraController_x cam = Get<gCameraController_x>("Camera");
        // Mission 1 works on the belly, so the camera uses its belly points.
        Assert.Same(cam.PointsBelly, cam.Points);
        Assert.True(Get<VignetteAndChromaticAberration>("Camera").enabled);
        Assert.Equal(0, Pref("Drugged"));
        Level(1);
        Assert.False(Get<VignetteAndChromaticAberration>("Camera").enabled);
    }

    [Fact]
    public void DraggedOrganFollowsThePointerAndSettlesInAFreeSlotOfItsType()
    {
        Level(0);
        // Heart slot 1 is forced busy, so the new heart, with the old heart in slot 0, finds no
        // free slot and stays unplaced.
        bool[] heartSlotsBusy = Get<AllOrgansCorrectPlaces>("AllOrgansCorrectPlaces").AllPlaces[(int)Organ.Heart].busy;
        heartSlotsBusy[1] = true;
        Do("point NewHeart", "down", "run 1", "enter Mission0 NewHeart", "up", "run 1");
        Assert.Equal(OrganAutoPlacer.State.notPlaced, Get<OrganAutoPlacer>("NewHeart").state);
        heartSlotsBusy[1] = false;
        // A fast scalpel hit frees the old heart from its slot before it is dragged; after 40
        // steps it is expected within 5 pixels of the pointer at (400, 100).
        Do("exit Mission0 NewHeart", "hit Heart Scalpel 5", "point Heart", "down", "run 1", "mouse 400 100", "run 40");
        Vector3 p = Screen("Heart");
        Assert.InRange(p.x, 395, 405);
        Assert.InRange(p.y, 95, 105);
        // Released inside the mission area, the organ takes 300 steps to settle into a free heart
        // slot.
        Do("enter Mission0 Heart", "up", "run 300");
        Assert.Equal(OrganAutoPlacer.State.isPlaced, Get<OrganAutoPlacer>("Heart").state);
        Assert.Equal(1, Busy(Organ.Heart));
        Do("point NewHeart", "down", "run 1", "enter Mission0 NewHeart", "up", "run 300");
        Assert.Equal(OrganAutoPlacer.State.isPlaced, Get<OrganAutoPlacer>("NewHeart").state);
        Assert.Equal(2, Busy(Organ.Heart));
        // The two hearts fill different heart slots.
        Assert.NotEqual(Obj("Heart").transform.parent, Obj("NewHeart").transform.parent);
    }

    [Fact]
    public void OrganReleasedOutsideTheAreaStaysWhereItIs()
    {
        Level(0);
        // Released outside the mission area, the organ is not placed, and the camera's drag no
        // longer holds it.
        Drag("NewHeart", 300, 200);
        Assert.Equal(OrganAutoPlacer.State.notPlaced, Get<OrganAutoPlacer>("NewHeart").state);
        Assert.Null(Get<UnityStandardAssets.Utility.DragRigidbodyBrainScene>("Camera").touchObj);
        // The old heart was never freed by a hit, so dragging it and dropping it outside leaves it
        // placed.
        Do("point Heart", "down", "run 1", "mouse 400 100", "run 20", "up");
        Assert.Equal(OrganAutoPlacer.State.isPlaced, Get<OrganAutoPlacer>("Heart").state);
    }

    [Fact]
    public void KeysBreakEveryOrganAndPlaceThemAgain()
    {
        Level(0);
        Assert.All(new[] { Organ.Brain, Organ.Heart, Organ.Lungs, Organ.Stomach, Organ.Liver }, t => Assert.Equal(1, Busy(t)));
        // Key T is expected to free the brain and the heart from their slots and to detach the
        // brain from its parent.
        Do("key T", "run 1");
        Assert.Equal(0, Busy(Organ.Brain) + Busy(Organ.Heart));
        Assert.Null(Obj("Brain").transform.parent);
        // Key W sends the new heart to a slot, which counts as busy while the heart is still
        // moving.
        Do("key W", "run 1");
        Assert.Equal(2, Busy(Organ.Heart));
        Assert.Equal(OrganAutoPlacer.State.isMovingToPlace, Get<OrganAutoPlacer>("NewHeart").state);
        Do("run 400");
        Assert.Equal(OrganAutoPlacer.State.isPlaced, Get<OrganAutoPlacer>("NewHeart").state);
    }

    [Fact]
    public void HeadZoneLiftsAHeldToolNearTheHead()
    {
        Level(0);
        // A pointer over the world point (-4, 1, 2), near the head, lifts the held scalpel to a
        // height between 4.15 and 4.4.
        Vector3 near = Camera.main.WorldToScreenPoint(new Vector3(-4, 1, 2));
        Do("point Scalpel", "down", "run 1", FormattableString($"mouse {near.x} {near.y}"), "run 60");
        Assert.InRange(Obj("Scalpel").transform.position.y, 4.15f, 4.4f);
        Do("up");
    }

    /// <summary>
    /// Formats with the invariant culture so the coordinates in the command use a dot as decimal
    /// separator on any machine culture.
    /// </summary>
    static string FormattableString(System.FormattableString s) => System.FormattableString.Invariant(s);

    [Fact]
    public void InstrumentHitsBleedFreeOrgansAndHairAndHurtTheHead()
    {
        Level(0);
        // A slow hit (speed 0.5) only bleeds: the heart stays kinematic and no organ sound plays.
        Do("hit Heart Scalpel 0.5");
        Assert.True(Get<Rigidbody>("Heart").isKinematic);
        Assert.NotNull(GameObject.Find("Blood(Clone)"));
        Assert.DoesNotContain("Sound Heart", output.ToString());
        // At speed 5 the heart is freed, its slot is released and 50 is added to bloodLevelDelta.
        Do("hit Heart Scalpel 5");
        Assert.False(Get<Rigidbody>("Heart").isKinematic);
        Assert.Equal(0, Busy(Organ.Heart));
        Assert.Equal(50, Game.bloodLevelDelta);
        Assert.Contains("Sound Heart", output.ToString());
        // Freeing the hair adds 20 more (70), and after a step its strands have lost their
        // Rigidbody.
        Do("hit Hair Scalpel 5", "run 1");
        Assert.False(Get<Rigidbody>("Hair").isKinematic);
        Assert.Null(Get<Rigidbody>("Hair/Strand0"));
        Assert.Equal(70, Game.bloodLevelDelta);
        float blood = Game.bloodLevel;
        // Any hit on the head, even at speed 0.1, takes 50 straight from bloodLevel.
        Do("hit Head Scalpel 0.1");
        Assert.Equal(blood - 50, Game.bloodLevel);
        float y = Obj("Scalpel").transform.position.y;
        // Staying on the body lifts the instrument by 0.3.
        Do("stay Scalpel Body");
        Assert.Equal(y + 0.3f, Obj("Scalpel").transform.position.y, 3);
    }

    [Fact]
    public void OnlyFastInstrumentsFreeAndLaterLevelsBleedMore()
    {
        Level(4);
        // On level 4 the clipper, even when fast, and the scalpel at speed 1 free nothing and
        // cause no bleeding.
        Do("hit Heart Clipper 5", "hit Heart Scalpel 1", "hit Hair Clipper 5", "hit Hair Scalpel 1");
        Assert.True(Get<Rigidbody>("Heart").isKinematic && Get<Rigidbody>("Hair").isKinematic);
        Assert.Equal(0, Game.bloodLevelDelta);
        // The test expects 80 after these two fast hits, against 50 for one such hit on level 0.
        Do("hit Heart Scalpel 5", "hit Heart Scalpel 5");
        Assert.Equal(80, Game.bloodLevelDelta, 3);
    }

    [Fact]
    public void BloodDrainsOnTheBarHealsAndRunsOut()
    {
        Level(2);
        Do("run 100");
        Assert.Equal("EyesOpen", Get<MeshRenderer>("Head").material.mainTexture.name);
        // With the brain freed, the 50 steps are expected to drain 65 of the 5000.
        Do("hit Brain Scalpel 5", "run 50");
        Assert.Equal(5000 - 65, Game.bloodLevel, 0);
        tgBar bar = Get<tgBar>("HealthBar");
        Assert.Equal(new[] { (int)Game.bloodLevel, 5000 }, new[] { bar.current, bar.max });
        // The bar follows the blood level: 4935 / 5000 ≈ 0.987 fill.
        Assert.Equal(0.987f, Get<UnityEngine.UI.Image>("HealthBar").fillAmount, 3);
        // The test expects 4935 + 1000 + 500 - 3000 = 3435; the used pack is untagged and its red
        // channel cleared, and the mini pack is hidden.
        Do("enter HealZone HealthPack", "enter HealZone HealthPack", "enter HealZone HealthMini", "stay HealZone BurgerBomb", "stay HealZone BurgerBomb");
        Assert.Equal(4935 + 1000 + 500 - 3000, Game.bloodLevel, 0);
        Assert.Equal("Untagged", Obj("HealthPack").tag);
        Assert.Equal(0, Get<MeshRenderer>("HealthPack").material.color.r);
        Assert.False(Active("HealthMini"));
        // As blood drains, the eyes close first; the lose popup comes only after 1200 more steps
        // and stops the game.
        Do("run 1550");
        Assert.Equal("EyesClose", Get<MeshRenderer>("Head").material.mainTexture.name);
        Assert.False(Active("LosePopup"));
        Do("run 1200");
        Assert.True(Active("LosePopup"));
        Assert.False(Game.gameIsPlay);
    }

    [Fact]
    public void SyringeAnaesthetisesAPlacedTargetOnce()
    {
        Level(1);
        // The needle touches the heart first, which mission 1 does not ask for; the stomach then
        // fills slot 0 of Anaesteted, gets a black emission and shows the floating text.
        Do("enter Needle Heart", "enter Needle Stomach");
        Assert.True(Mission(1).Anaesteted[0]);
        Assert.Contains("_EmissionColor=RGBA(0.000, 0.000, 0.000", Get<MeshRenderer>("Stomach").material.ToString());
        Assert.True(Active("AnaesteticText(Clone)"));
        // Exiting and re-entering the stomach does not count again; the liver fills slot 1, and
        // only one floating text exists.
        Do("run 1", "exit Needle Stomach", "enter Needle Stomach", "enter Needle Liver");
        Assert.True(Mission(1).Anaesteted[1]);
        Assert.Contains("_EmissionColor=RGBA(0.000, 0.000, 0.000", Get<MeshRenderer>("Liver").material.ToString());
        Assert.Single(Engine.Objects, g => g.name == "AnaesteticText(Clone)");
        // The text is gone after 160 more steps.
        Do("run 160");
        Assert.False(Active("AnaesteticText(Clone)"));
    }

    [Fact]
    public void SyringeIgnoresAFreedTarget()
    {
        Level(1);
        // A stomach freed by a fast hit is left unmarked by the needle, and no text appears.
        Do("hit Stomach Scalpel 5", "enter Needle Stomach");
        Assert.False(Mission(1).Anaesteted[0]);
        Assert.Null(GameObject.Find("AnaesteticText(Clone)"));
    }

    /// <summary>
    /// One press and release on an object, each followed by a step.
    /// </summary>
    static void Click(string what) => Do("point " + what, "down", "run 1", "up", "run 1");

    [Fact]
    public void RequiredMaskLocksOnAndNapkinButtonsNeedIt()
    {
        Level(2);
        // On level 2 the mask place shows red until the mask is on.
        Color c = Get<MeshRenderer>("MaskPlace").material.color;
        Assert.True(c.r == 1 && c.g == c.b);
        Assert.False(Get<HeadBehaviour>("Head").CloseYourEyes);
        // Without the mask, the napkin button only warns and stays.
        Click("NapkinButton1");
        Assert.True(Active("MaskWarning"));
        Assert.NotNull(GameObject.Find("NapkinButton1"));
        // Entering the mask place locks the mask there: it turns kinematic and moves onto the
        // place, the place turns green and the eyes close.
        Do("enter MaskPlace Mask", "run 1");
        Assert.True(Mission(2).MaskIsOn);
        c = Get<MeshRenderer>("MaskPlace").material.color;
        Assert.True(c.g == 1 && c.r == c.b);
        Assert.True(Get<Rigidbody>("Mask").isKinematic);
        Assert.Equal(Obj("MaskPlace").transform.position, Obj("Mask").transform.position);
        Assert.True(Get<HeadBehaviour>("Head").CloseYourEyes);
        // With the mask on, clicking both buttons removes the second button and drops the napkin:
        // its physics and collider are on and its button script is off.
        Click("NapkinButton1");
        Click("NapkinButton2");
        Assert.Null(GameObject.Find("NapkinButton2"));
        Assert.False(Get<Rigidbody>("Napkin").isKinematic);
        Assert.True(Get<Collider>("Napkin").enabled);
        Assert.False(Get<NapkinAndButtons>("Napkin").enabled);
    }

    [Fact]
    public void MasklessLevelsStartWithTheMaskOnAndEyesClosed()
    {
        // Levels 0 and 1 need no mask, so it starts fixed in place, with a white marker and closed
        // eyes.
        foreach (int level in new[] { 0, 1 })
        {
            Level(level);
            Assert.True(Get<Rigidbody>("Mask").isKinematic);
            Assert.Equal(Obj("MaskPlace").transform.position, Obj("Mask").transform.position);
            Assert.True(Get<HeadBehaviour>("Head").CloseYourEyes);
            Assert.Equal(Color.white, Get<MeshRenderer>("MaskPlace").material.color);
        }
    }

    [Fact]
    public void CompletedMissionWinsWithStarsBestTimeAndTheNextLevelOpen()
    {
        Menu();
        Level(0);
        OperateLevel0();
        // The win popup waits after the mission is done: it is absent at 145 steps and shown by
        // 155.
        Do("run 145");
        Assert.False(Active("WinPopup"));
        Do("run 10");
        Assert.True(Active("WinPopup"));
        Assert.True(Enumerable.Range(0, 3).All(k => Active("StarOn" + k) && !Active("StarOff" + k)));
        // Three stars and a best time of 3 are saved, and level 1 changes from locked to 0 stars.
        Assert.Equal(new[] { 3, 3, 0 }, new[] { Pref("lvlStar_id=0"), Pref("lvlTimeBest0"), Pref("lvlStar_id=1") });
        Assert.False(Game.gameIsPlay);
        // Back in the menu, the level list shows level 0's stars and time (00:03) and level 1
        // open.
        Do("call tgGame btnMainMenu", "run 1", "run 60", "call tgGame btnStart", "run 4");
        Assert.Equal("StarEnabled", Sprite("Level0/Stars/Star2"));
        Assert.Equal("00:03", Text("Level0/BestTime"));
        Assert.False(Active("Level1/Lock"));
    }

    [Fact]
    public void WinWaitsForAnaestheticThenRemovalThenPlacementForThreeSeconds()
    {
        Level(1);
        // Only the stomach is anaesthetised, so replacing it does not start the win timer.
        Do("enter Needle Stomach", "exit Mission1 Stomach", "enter Mission1 NewStomach", "run 200");
        Assert.Equal(0, Mission(1).WinTimer);
        // Both organs are anaesthetised, but with the old stomach back in the area the timer stays
        // 0.
        Do("enter Mission1 Stomach", "enter Needle Liver", "run 200");
        Assert.Equal(0, Mission(1).WinTimer);
        // With neither stomach in the area, the timer stays 0.
        Do("exit Mission1 Stomach", "exit Mission1 NewStomach", "run 200");
        Assert.Equal(0, Mission(1).WinTimer);
        // The timer reads 2 after 100 steps in and 100 out, so taking the organ out does not reset
        // it to zero.
        Do("enter Mission1 NewStomach", "run 100", "exit Mission1 NewStomach", "run 100");
        Assert.Equal(2, Mission(1).WinTimer, 2);
        // Back in, the win popup follows 45 to 55 steps later.
        Do("enter Mission1 NewStomach", "run 45");
        Assert.False(Active("WinPopup"));
        Do("run 10");
        Assert.True(Active("WinPopup"));
    }

    [Fact]
    public void WinKeepsTheBestStarsAndTimeAndOpensOnlyALockedLevelOfTheSameDifficulty()
    {
        // Seeded: level 0 with two stars and a best time of 2, level 1 already at 2 stars, level
        // 10 locked.
        Menu("lvlStar_id=0 2", "lvlTimeBest0 2", "lvlStar_id=1 2", "lvlStar_id=10 -1");
        Level(0);
        OperateLevel0();
        Do("run 160");
        // Three new stars replace two, the lower best time of 2 is kept, and level 1 keeps its 2
        // stars.
        Assert.Equal(new[] { 3, 2, 2 }, new[] { Pref("lvlStar_id=0"), Pref("lvlTimeBest0"), Pref("lvlStar_id=1") });
        // After a 2000-step wait the same operation shows two stars, but the saved three stay.
        Do("call tgGame btnRestart", "run 2000");
        OperateLevel0();
        Do("run 160");
        Assert.True(Active("StarOn1") && !Active("StarOn2"));
        Assert.Equal(3, Pref("lvlStar_id=0"));
        // Level 9 after a 4000-step wait earns one star and a best time of 82 to 83; level 10, in
        // the next difficulty, stays locked.
        Do("set levelCurrent 9", "call tgGame btnRestart", "run 4000", "enter Needle Stomach", "enter Needle Liver", "exit Mission9 Stomach", "enter Mission9 NewStomach", "run 160");
        Assert.True(Active("StarOn0") && !Active("StarOn1"));
        Assert.Equal(1, Pref("lvlStar_id=9"));
        Assert.InRange(Pref("lvlTimeBest9"), 82, 83);
        Assert.Equal(-1, Pref("lvlStar_id=10"));
    }

    [Fact]
    public void TimerOfDoomCountsDownAndLoses()
    {
        // Level 3 counts down: after 50 steps it shows 00:58, and the lose popup comes between
        // 2980 and 3010 steps.
        Level(3);
        Do("run 50");
        Assert.Equal("Time left: 00:58", Text("TimeLeft"));
        Assert.True(Active("TimeLeft"));
        Do("run 2930");
        Assert.False(Active("LosePopup"));
        Do("run 30");
        Assert.True(Active("LosePopup"));
        Assert.False(Game.gameIsPlay);
    }

    [Fact]
    public void CameraZoomsPansShakesAndBreathes()
    {
        Level(0);
        // Two zooms in reach height 7, and two zooms out return to 13.
        Do("call Camera Zoom true", "call Camera Zoom true");
        Assert.Equal(7, Obj("Camera").transform.position.y);
        Do("call Camera Zoom false", "call Camera Zoom false");
        Assert.Equal(13, Obj("Camera").transform.position.y);
        // Holding the pointer at the right edge for 30 steps pans the camera to x = -5 and the rig
        // to z = -3; a press in the middle does not move them.
        Do("mouse 790 300", "down", "run 30", "up");
        Assert.Equal(-5, Obj("Camera").transform.position.x);
        Assert.Equal(-3, Obj("CameraRig").transform.position.z);
        Do("mouse 400 300", "down", "run 5", "up");
        Assert.Equal(-5, Obj("Camera").transform.position.x);
        // Key X drops the ground and shakes the camera; after key C and 300 steps the camera is
        // back near 13, and the breathing motion still moves it.
        Do("key X", "run 20");
        Assert.True(Active("FallingGround"));
        Assert.NotEqual(13, Obj("Camera").transform.position.y);
        Do("key C", "run 300");
        float y = Obj("Camera").transform.position.y;
        Assert.InRange(y, 12.9f, 13.1f);
        Do("run 10");
        Assert.NotEqual(y, Obj("Camera").transform.position.y);
    }

    [Fact]
    public void InGameMenuPausesShopsRestartsAndLeaves()
    {
        Menu();
        Level(0);
        // Pause and the in-game shop both stop time.
        Do("call tgGame btnPauseOnOff true", "run 1");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Active("PausePopup") && Active("ResumeButton"));
        Do("call tgGame btnPauseOnOff false", "call tgGame btnShopOnOff true", "run 1");
        Assert.True(Active("ShopPopup") && Time.timeScale == 0);
        Do("call tgGame btnShopOnOff false", "run 1");
        Assert.False(Active("ResumeButton"));
        // Key 1 forces a one-star win; the next-level button then moves to level 1.
        Do("key Alpha1", "run 1");
        Assert.True(Active("WinPopup") && Active("StarOn0") && !Active("StarOn1"));
        Do("call tgGame btnNextLevel", "run 1");
        Assert.Equal(1, Pref("levelCurrent"));
        Assert.True(Active("Mission1"));
        // Key 0 forces a loss; restart reopens mission 1, and the main menu button goes through
        // the loading scene.
        Do("key Alpha0", "run 1");
        Assert.True(Active("LosePopup"));
        Do("call tgGame btnRestart", "run 1");
        Assert.False(Active("LosePopup"));
        Assert.True(Active("Mission1"));
        Do("call tgGame btnMainMenu", "run 1");
        Assert.Equal("Loading", Application.loadedLevelName);
    }

    [Fact]
    public void TemplateWinClampsStarsAndOpensTheNextLevelOnce()
    {
        Menu();
        Level(1);
        // WinWithStars 7 is clamped to 3 stars, opens level 2 and saves the level's scores.
        Get<tgGame>("tgGame").scoresOnCurrentLevel = 100;
        Do("call tgGame WinWithStars 7");
        Assert.True(Active("StarOn2"));
        Assert.Equal(new[] { 3, 2, 100 }, new[] { Pref("levelStars1"), Pref("levelOpened"), Pref("scores") });
        // A zero-star win still shows one star and overwrites the saved 3 with 1; levelOpened
        // stays 2.
        Do("call tgGame WinWithStars 0");
        Assert.True(Active("StarOn0") && !Active("StarOn1"));
        Assert.Equal(new[] { 1, 2 }, new[] { Pref("levelStars1"), Pref("levelOpened") });
    }

    [Fact]
    public void GameSceneEffectsRun()
    {
        // With bondage set, the level shows the restraint on a sprung joint.
        Do("set bondage 1");
        Level(0);
        Assert.True(Active("Bondage"));
        Assert.Equal("Take the scalpel", Get<TextMesh>("Pointer").text);
        // The scalpel's colour is sampled every 3 steps over 30 steps; the glow must dip below 0.9
        // blue at least once.
        Color[] glow = Enumerable.Range(0, 10).Select(_ => { Do("run 3"); return Get<MeshRenderer>("Scalpel").material.color; }).ToArray();
        Assert.Contains(glow, c => c.b < 0.9f);
        Do("call Grid BTN_gridIsOff", "run 1");
        Assert.Equal(0, Get<MeshRenderer>("Grid").material.color.a);
        // Grid off clears its alpha at once, and grid on fades it back in.
        Do("call Grid BTN_gridIsOn", "run 10");
        Assert.True(Get<MeshRenderer>("Grid").material.color.a > 0);
        // The heart icon's scale is sampled each step; a beat must pass 1.05.
        float[] beat = Enumerable.Range(0, 80).Select(_ => { Do("run 1"); return Obj("HeartIcon").transform.localScale.x; }).ToArray();
        Assert.Contains(beat, s => s > 1.05f);
        // After 40 more steps the fader is destroyed and the read-me hidden.
        Do("run 40");
        Assert.Null(GameObject.Find("Fader"));
        Assert.False(Active("ReadMe"));
        Assert.True(Get<ConfigurableJoint>("Bondage").linearLimitSpring.spring > 0);
        // After 500 steps the ambient sound has played and the pointer hint shows; dragging the
        // scalpel hides the hint.
        Do("run 500");
        Assert.Contains("Sound Ambient", output.ToString());
        Assert.True(Active("Pointer"));
        Drag("Scalpel", 300, 400, 5);
        Assert.False(Active("Pointer"));
        Do("set bondage 0");
        Level(0);
        Assert.False(Active("Bondage"));
    }

    [Fact]
    public void MenuEffectsRun()
    {
        Menu();
        Quaternion swipe = Obj("SwipeHint").transform.rotation;
        // Within 2 steps the play button pulses and the swipe hint turns; after 300 more steps the
        // pulse settles near scale 1.
        Do("run 2");
        Assert.NotEqual(1f, Obj("PlayButton").transform.localScale.x);
        Assert.NotEqual(swipe, Obj("SwipeHint").transform.rotation);
        Do("run 300");
        Assert.Equal(1f, Obj("PlayButton").transform.localScale.x, 1);
        // Owning item 0 with the shop flag set opens the shop page; the equipped item then spins
        // in its cell, and the shop shows the 777 money.
        Menu("haveitem_id=0 1", "showshop 1", "money 777");
        Do("call MenuManager BTN_TryToBuyItem 0", "run 1");
        Quaternion item = Obj("TakenCell0/Item0(Clone)").transform.rotation;
        Do("run 2");
        Assert.NotEqual(item, Obj("TakenCell0/Item0(Clone)").transform.rotation);
        Assert.Equal("777", Text("ShopMoney"));
    }
}
