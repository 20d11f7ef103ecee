/*
 * Drives the main menu, its loading scene and the template menu through the text commands of the
 * Play base class (Do, Menu). It checks the results in PlayerPrefs (Pref) and in scene objects
 * (Text, Sprite, Active, Obj). Commands run in the order given, so asserts placed between "run N"
 * commands pin when a timed change happens. Several tests expect prefs set by one Menu call to
 * stay for the next Menu call in the same test, and add stars or flags step by step. Purchases go
 * through the confirm panel: a try call opens it, then BTN_IWantToBuyIt pays or
 * BTN_IDontWantToBuyIt cancels.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void LoadingScreenRestoresTimeAndOpensTheMenuAfterItsTime()
    {
        // Time is frozen before the load, so the assert after 49 steps shows that the loading
        // scene sets the time scale back to 1; the menu opens between the 49th and 51st step.
        Time.timeScale = 0;
        Do("load 0", "run 49");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("Loading", Application.loadedLevelName);
        Do("run 2");
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void MenuOpensWithSeededSaveMoneyCellsAndShop()
    {
        // Only money and two star counts are seeded; every other value checked below is expected
        // from the menu's first opening.
        Menu("money 450", "lvlStar_id=0 3", "lvlStar_id=10 2");
        Assert.Equal(1, Pref("itemcellsamount"));
        Assert.Equal(200, Pref("takenitem_id=4"));
        // Unseeded level 1 reads -1 while level 20 reads 0, the value of an open level without
        // stars; StarsTotal is 3 + 2 = 5.
        Assert.Equal(new[] { 3, -1, 0 }, new[] { Pref("lvlStar_id=0"), Pref("lvlStar_id=1"), Pref("lvlStar_id=20") });
        Assert.Equal(5, Pref("StarsTotal"));
        Assert.Equal("450", Text("Money"));
        // With one cell owned, cell 0 takes an item, cell 1 is the next one for sale and cell 2
        // cannot be bought yet.
        Assert.Equal(new[] { "CellCanTake", "CellCanBuy", "CellCantBuy" }, new[] { Sprite("TakenCell0"), Sprite("TakenCell1"), Sprite("TakenCell2") });
        Assert.False(Active("TakenCell0/Lock"));
        // Item 1 costs 500, more than the 450 held, so only item 0's cell shows as buyable.
        Assert.Equal(new[] { "CellCanBuy", "CellCantBuy" }, new[] { Sprite("ItemCell0"), Sprite("ItemCell1") });
        Assert.Equal("500", Text("ItemCell1/Price/Cost"));
        // randomweapon starts at 200, outside the 0-19 range a supply purchase draws from.
        Assert.Equal(200, Pref("randomweapon"));
    }

    [Fact]
    public void BuyingAnInstrumentConfirmsThenPaysAndOwnsIt()
    {
        Menu("money 600");
        // Trying to buy only opens the confirm panel with the price and a preview clone; money and
        // ownership change only after BTN_IWantToBuyIt.
        Do("call MenuManager BTN_TryToBuyItem 1");
        Assert.True(Active("ConfirmPanel") && Active("ConfirmText"));
        Assert.Equal("500", Text("ConfirmCost"));
        Assert.Equal("Item1(Clone)", Obj("ConfirmPlace").transform.GetChild(0).name);
        Assert.Contains("Analytics: Try to buy item = 1", output.ToString());
        // 600 - 500 leaves 100; the extra step lets the preview clone in ConfirmPlace be removed
        // before the check below.
        Do("call MenuManager BTN_IWantToBuyIt", "run 1");
        Assert.Equal(100, Pref("money"));
        Assert.Equal(1, Pref("haveitem_id=1"));
        Assert.Equal("CellCanTake", Sprite("ItemCell1"));
        Assert.False(Active("ItemCell1/Price"));
        Assert.Equal(0, Obj("ConfirmPlace").transform.childCount);
    }

    [Fact]
    public void PurchaseIsRefusedWithoutMoneyAndCancelLeavesAllAsItWas()
    {
        Menu("money 400");
        // With 400 held, item 1 and supply 101 (500 each) are refused without opening the panel;
        // item 0 opens it, and the cancel closes it with nothing paid.
        Do("call MenuManager BTN_TryToBuyItem 1", "call MenuManager BTN_TryToBuySupply 101");
        Assert.False(Active("ConfirmPanel"));
        Do("call MenuManager BTN_TryToBuyItem 0", "call MenuManager BTN_IDontWantToBuyIt", "run 1");
        Assert.Equal(400, Pref("money"));
        Assert.False(PlayerPrefs.HasKey("haveitem_id=0"));
        Assert.Equal(0, Obj("ConfirmPlace").transform.childCount);
    }

    [Fact]
    public void EquippingFillsTheLastOwnedCellKeepsCellsSortedAndSaved()
    {
        // Three cells and three owned items; a takenitem slot holding 200 is empty.
        Menu("itemcellsamount 3", "haveitem_id=1 1", "haveitem_id=2 1", "haveitem_id=3 1");
        // Taking 3 and then 1 still leaves the cells in ascending order, with empties last.
        Do("call MenuManager BTN_TryToBuyItem 3", "call MenuManager BTN_TryToBuyItem 1");
        Assert.Equal(new[] { 1, 3, 200 }, Enumerable.Range(0, 3).Select(i => Pref("takenitem_id=" + i)));
        Do("call MenuManager BTN_TryToBuyItem 2");
        Assert.Equal(new[] { 1, 2, 3 }, Enumerable.Range(0, 3).Select(i => Pref("takenitem_id=" + i)));
        // Trying an item that is already taken takes it off again and the rest move up; after the
        // step, TakenCell0's second child is the item 2 clone.
        Do("call MenuManager BTN_TryToBuyItem 1", "run 1");
        Assert.Equal(new[] { 2, 3, 200 }, Enumerable.Range(0, 3).Select(i => Pref("takenitem_id=" + i)));
        Assert.Equal("Item2(Clone)", Obj("TakenCell0").transform.GetChild(1).name);
        Assert.Equal("MarkNotTaken", Sprite("ItemCell1/Mark"));
        // BTN_Cell on a filled cell empties it and shifts item 3 to the front; the cell then holds
        // one child besides its first.
        Do("call MenuManager BTN_Cell 0", "run 1");
        Assert.Equal(new[] { 3, 200, 200 }, Enumerable.Range(0, 3).Select(i => Pref("takenitem_id=" + i)));
        Assert.Equal(1, Obj("TakenCell0").transform.childCount - 1);
    }

    [Fact]
    public void FullCellsTakeNoNewItemAndEmptyCellsIgnoreClicks()
    {
        // One cell only: the click on the still empty cell 0 does nothing, item 0 fills it and
        // item 1 finds no free cell, so slot 1 stays 200.
        Menu("haveitem_id=0 1", "haveitem_id=1 1");
        Do("call MenuManager BTN_Cell 0", "call MenuManager BTN_TryToBuyItem 0", "call MenuManager BTN_TryToBuyItem 1");
        Assert.Equal(new[] { 0, 200 }, new[] { Pref("takenitem_id=0"), Pref("takenitem_id=1") });
    }

    [Fact]
    public void BuyingTheNextCellPaysAndLaterCellsDoNothing()
    {
        Menu("money 1000");
        // Cell 2 is not the next cell, so the click is ignored; cell 1 costs 1000 - 600 = 400.
        Do("call MenuManager BTN_Cell 2");
        Assert.Equal(1000, Pref("money"));
        Do("call MenuManager BTN_Cell 1");
        Assert.Equal(600, Pref("money"));
        Assert.Equal(2, Pref("itemcellsamount"));
        Assert.False(Active("TakenCell1/Lock"));
        Assert.Equal("CellCantBuy", Sprite("TakenCell2"));
    }

    [Fact]
    public void SuppliesAreBoughtThroughTheConfirmPanel()
    {
        Menu("money 5000");
        // Each supply id opens the panel with its own text, SupplyText0 to SupplyText3, before the
        // purchase is confirmed.
        foreach (int id in new[] { 100, 101, 102, 103 })
        {
            Do("call MenuManager BTN_TryToBuySupply " + id);
            Assert.True(Active("SupplyText" + (id - 100)));
            Do("call MenuManager BTN_IWantToBuyIt");
        }
        // The four supplies give one syringe, Drugged, a fresh randomweapon in 0-19 and bondage;
        // their costs add up to 250 + 500 + 500 + 200 = 1450.
        Assert.Equal(1, Pref("syringes"));
        Assert.Equal("SyringeIcon(Clone)", Obj("SupplyCell0").transform.GetChild(0).name);
        Assert.Equal(1, Pref("Drugged"));
        Assert.InRange(Pref("randomweapon"), 0, 19);
        Assert.Equal(1, Pref("bondage"));
        Assert.Equal(5000 - 250 - 500 - 500 - 200, Pref("money"));
        // The syringe mark stays MarkNotTaken after one purchase because up to three can be held,
        // while the one-time supplies are marked taken.
        Assert.Equal(new[] { "MarkNotTaken", "MarkTaken", "MarkTaken", "MarkTaken" }, Enumerable.Range(0, 4).Select(i => Sprite("SupplyMark" + i)));
        Assert.False(Active("SupplyCost1"));
    }

    [Fact]
    public void SyringesStopAtThreeAndStayMarkedOnTheNextVisit()
    {
        Menu("money 2000");
        // BTN_BuySyringe pays with no confirm panel; the fourth click is refused at three
        // syringes, so 3 × 250 = 750 is spent.
        for (int i = 0; i < 4; i++) Do("call MenuManager BTN_BuySyringe");
        Assert.Equal(3, Pref("syringes"));
        Assert.Equal(2000 - 750, Pref("money"));
        Assert.Equal("MarkTaken", Sprite("SupplyMark0"));
        Do("call MenuManager BTN_TryToBuySupply 100");
        Assert.False(Active("ConfirmPanel"));
        // Reloading the menu rebuilds the supply cells from the saved count: one icon in each of
        // the three cells, and the price is hidden.
        Do("load MainMenu");
        Assert.Equal(3, Enumerable.Range(0, 3).Count(i => Obj("SupplyCell" + i).transform.childCount == 1));
        Assert.False(Active("SupplyCost0"));
    }

    [Fact]
    public void RewardedAdPaysAndTheAdsSignHidesAfterFourSeconds()
    {
        Menu("money 100");
        // The reward adds 500 to the 100 held.
        Do("call RewardAd ClickRewardTest", "call AdsSign Show");
        Assert.Equal(600, Pref("money"));
        Assert.NotNull(GameObject.Find("AdPopup(Clone)"));
        // The ads sign is still shown after 199 steps and gone by 201.
        Do("run 199");
        Assert.True(Active("LoadingAds"));
        Do("run 2");
        Assert.False(Active("LoadingAds"));
    }

    [Fact]
    public void LockersShowStarsBestTimeOrLockForTheChosenDifficulty()
    {
        // Difficulty 1 covers levels 10-19, so locker LevelN stands for level 10 + N; Level2 is
        // level 12, seeded with two stars and a best time of 125 seconds.
        Menu("lvlStar_id=12 2", "lvlTimeBest12 125", "lvlStar_id=13 1", "lvlStar_id=15 0");
        Do("call MenuManager BTN_SelectDifficulty 1", "call tgGame btnStart", "run 2");
        // Lockers fill in only after a few steps, so the best time is still empty here.
        Assert.Equal("", Text("Level2/BestTime"));
        Do("run 2");
        Assert.Equal(new[] { "StarEnabled", "StarEnabled", "StarDisabled" }, Enumerable.Range(0, 3).Select(k => Sprite("Level2/Stars/Star" + k)));
        // 125 seconds shows as 02:05; level 13 has no best time, and level 14, never seeded, stays
        // locked.
        Assert.Equal("02:05", Text("Level2/BestTime"));
        Assert.Equal("N/A", Text("Level3/BestTime"));
        Assert.False(Active("Level2/Lock"));
        Assert.True(Active("Level4/Lock"));
        // The test expects the tier's stars added up: 2 + 1 + 0 = 3.
        Assert.Equal("3", Text("DifficultyStars1"));
        Do("call Level5 BTN_StartLevel");
        Assert.Equal(15, Pref("levelCurrent"));
        // Unlocker1's popup asks for 15 stars.
        Do("call Unlocker1 BTN_TryToBuy");
        Assert.True(Active("EarnStars1"));
        Assert.Equal("15", Text("EarnStars1/StarsRequired"));
    }

    [Fact]
    public void UnlockersOpenAtTheirStarTotals()
    {
        // 3 × 4 + 2 = 14 stars, one short of Unlocker1's 15.
        Menu("lvlStar_id=0 3", "lvlStar_id=1 3", "lvlStar_id=2 3", "lvlStar_id=3 3", "lvlStar_id=4 2");
        Do("call tgGame btnStart", "run 1");
        Assert.True(Active("Unlocker1"));
        // With the earlier prefs kept, one more star makes 15: the first tier opens while the
        // second tier keeps its unlocker.
        Menu("lvlStar_id=5 1");
        Do("call tgGame btnStart", "run 1");
        Assert.False(Active("Unlocker1"));
        Assert.True(Active("DifficultyStars1"));
        Assert.True(Active("Unlocker2"));
        Assert.False(Active("DifficultyStars2"));
    }

    [Fact]
    public void RandomLevelIsUnlockedAndInAnOpenTierThenTheGameStarts()
    {
        Menu("lvlStar_id=5 2");
        // Every draw is expected to be level 0 or level 5.
        Assert.All(Draws(30), level => Assert.Contains(level, new[] { 0, 5 }));
        // 15 stars open levels 10-19; level 20 is open but its tier is not.
        Menu(ThreeStars(10, 5).Concat(new[] { "lvlStar_id=0 -1", "lvlStar_id=5 0" }).ToArray());
        int[] draws = Draws(30);
        // Level 0 is locked by -1 and levels 15-19 are unseeded, so draws fall on 5 or 10-14, with
        // at least one of them in the second tier.
        Assert.All(draws, level => Assert.True(level == 5 || level >= 10 && level <= 14));
        Assert.Contains(draws, level => level >= 10);
        // Eighteen stars in levels 20-25 plus two on level 26 open the third tier, so draws can
        // now reach 20-26.
        Menu(ThreeStars(20, 6).Append("lvlStar_id=26 2").ToArray());
        draws = Draws(30);
        Assert.All(draws, level => Assert.True(level == 5 || level >= 10 && level <= 14 || level >= 20 && level <= 26));
        Assert.Contains(draws, level => level >= 20);
        // Starting from the shop loads the game scene with the mission of the last drawn level.
        Do("call MenuManager BTN_StartGameFromShop", "run 1");
        Assert.Equal("Game", Application.loadedLevelName);
        Assert.True(Active("Mission" + Pref("levelCurrent")));
    }

    /// <summary>
    /// Seeds three stars on count levels, starting at first.
    /// </summary>
    static IEnumerable<string> ThreeStars(int first, int count) => Enumerable.Range(first, count).Select(i => "lvlStar_id=" + i + " 3");

    /// <summary>
    /// Draws the given number of random levels and reads levelCurrent after each call.
    /// </summary>
    static int[] Draws(int count) => Enumerable.Range(0, count).Select(i =>
    {
        Do("call MenuManager BTN_RandomLevel");
        return Pref("levelCurrent");
    }).ToArray();

    [Fact]
    public void ShopPageOpensOnceFromEitherFlagAndBackShowsThePage()
    {
        // Both the lowercase and the capitalised flag open the shop and are set back to 0, so each
        // flag opens it once.
        Menu("showshop 1");
        Assert.True(Active("ShopPanel"));
        Assert.False(Active("StartPanel"));
        Assert.Equal(0, Pref("showshop"));
        // The capitalised flag also shows a back button and hides the logo and the rate button.
        Menu("ShowShop 1");
        Assert.True(Active("ShopPanel") && Active("ShopBackButton"));
        Assert.False(Active("StartPanel") || Active("Logo") || Active("RateButton"));
        Assert.Equal(0, Pref("ShowShop"));
        // BackFromShop lands on the level list, not the start panel.
        Do("call MenuManager BackFromShop");
        Assert.True(Active("LevelsPanel"));
        // Both flags are now 0, so a fresh menu opens without the shop.
        Menu();
        Assert.False(Active("ShopPanel"));
    }

    [Fact]
    public void TemplateMenuPicksLevelsSetsSoundAndOpensLinks()
    {
        // Template prefs: levelStarsN holds the stars of level N.
        Menu("levelStars1 2", "levelStars5 1");
        // Going through loading to the menu with sound 0 starts muted; the toggle then sets volume
        // 1.
        Do("load Loading", "set sound 0", "load MainMenu", "run 1");
        Assert.Equal(new[] { 0f, 0f }, new[] { Pref("sound"), AudioListener.volume });
        Do("call tgGame btnSoundOnOff", "run 1");
        Assert.Equal(1, AudioListener.volume);
        Do("call tgGame btnStart");
        Assert.True(Active("LevelsPanel"));
        Assert.False(Active("StartPanel"));
        Assert.Equal("1", Text("LevelButton1/Label"));
        // Level 1 has two stars, so the Off1 and On2 images, for its second and third star counted
        // from 0, are hidden.
        Assert.False(Active("LevelButton1/Off1") || Active("LevelButton1/On2"));
        Assert.Equal("LevelButtonLocked", Sprite("LevelButton3"));
        Assert.Equal("LevelButton", Sprite("LevelButton6"));
        // Clicking the locked button leaves the menu loaded.
        Do("call LevelButton3 LoadLevel", "run 2");
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Do("call tgGame btnOptionsOnOff true");
        Assert.True(Active("OptionsPopup"));
        Do("slide SoundSlider 0.3", "run 1");
        Assert.Equal(0.3f, AudioListener.volume);
        // Sliding to 0 also saves sound 0 and shows the off sprite; the toggle then turns sound
        // back to 1.
        Do("slide SoundSlider 0", "run 1");
        Assert.Equal(0, Pref("sound"));
        Assert.Equal("SoundOff", Sprite("SoundButton"));
        Do("call tgGame btnSoundOnOff");
        Assert.Equal(1, Pref("sound"));
        // With the slider at 0.3 and sound on, the toggle mutes both the pref and the volume;
        // btnSoundSet 1 then restores full volume.
        Do("slide SoundSlider 0.3", "run 1", "call tgGame btnSoundOnOff", "run 1");
        Assert.Equal(new[] { 0f, 0f }, new[] { Pref("sound"), AudioListener.volume });
        Do("call tgGame btnSoundSet 1", "run 1");
        Assert.Equal(1, AudioListener.volume);
        // Each link call is checked by the OpenURL line it writes to output; btnQuit writes Quit.
        Do("call Links OpenURLstr https://example.com", "call YoutubeButton Click_YoutubeButton", "call tgGame OpenGameURL https://example.org", "call tgGame btnQuit");
        Assert.Contains("OpenURL https://example.com", output.ToString());
        Assert.Contains("OpenURL https://www.youtube.com/", output.ToString());
        Assert.Contains("OpenURL https://example.org", output.ToString());
        Assert.Contains("Quit", output.ToString());
        Do("call LevelButton1 LoadLevel", "run 1");
        Assert.Equal("Game", Application.loadedLevelName);
        Assert.Equal(1, Pref("levelCurrent"));
    }
}
