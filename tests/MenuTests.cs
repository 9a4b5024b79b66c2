/*
 * Tests the menu screens end to end through Player: the level list and its chapters, themes, the
 * shop against the Store test double, free coins, settings, Escape navigation, the test panel and
 * the promo banner. Where a tap opens a link, Printed captures console output to check what was
 * opened. Restart checks what was saved to the data folder.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine.Purchasing;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Swaps Console.Out for a StringWriter, runs the action and returns what it wrote. The finally
    /// block restores the old writer even if the action throws. Console.Out is process-wide, and
    /// the assembly runs tests one at a time, so no other test writes into the capture.
    /// </summary>
    static string Printed(Action action)
    {
        var old = Console.Out;
        var sw = new StringWriter();
        Console.SetOut(sw);
        try { action(); } finally { Console.SetOut(old); }
        return sw.ToString();
    }

    [Fact]
    public void LevelListOpensChaptersAndPlaysUnlockedLevels()
    {
        var p = new Player();
        p.Do("wait 1", "tap ButtonLevelList", "wait 1.5");
        // A new game's list opens on chapter 1 up to level 10: level 1 is current and the other
        // nine are locked.
        Assert.Contains("CHAPTER 1", p.Texts());
        Assert.Contains("10", p.Texts());
        Assert.Equal(1, p.Count("ImageCurrent"));
        Assert.Equal(9, p.Count("ImageLock"));
        // Chapter 2 shows levels up to 20, with all ten locked and chapter 1's numbers gone.
        p.Do("tap ButtonChapter 2", "wait 1.5");
        Assert.Contains("20", p.Texts());
        Assert.DoesNotContain("10", p.Texts());
        Assert.Equal(10, p.Count("ImageLock"));
        p.Do("tap Level1", "wait 1");
        Assert.Contains("11", p.Texts());
        p.Do("tap ButtonBack", "wait 1");
        Assert.Contains("ButtonLevel", p.Buttons());
        p.Do("tap ButtonLevelList", "wait 1.5", "tap Level1", "wait 5");
        Assert.Contains("LEVEL 1", p.Texts());
        Assert.Contains("ButtonHint", p.Buttons());
        // Typing 15 in the test field jumps to level 15; the list then opens away from chapter 1,
        // and an upward drag scrolls back to it.
        p.Do("type InputFieldTest 15", "wait 1", "tap ButtonLevelList", "wait 1.5");
        Assert.DoesNotContain("CHAPTER 1", p.Texts());
        p.Do("drag 540 1000 540 500", "wait 1");
        Assert.Contains("CHAPTER 1", p.Texts());
        // Level 3 is now open to play, since level 15 has been reached.
        p.Do("tap ButtonChapter", "wait 1.5", "tap Level3", "wait 5");
        Assert.Contains("LEVEL 3", p.Texts());
    }

    [Fact]
    public void ThemesAreChosenBoughtAndUnlockedByLevel()
    {
        var p = new Player();
        p.Do("wait 1", "tap ButtonTheme", "wait 1.5");
        // One theme is current and eight are locked.
        Assert.Equal(1, p.Count("ImageCurrent"));
        Assert.Equal(8, p.Count("ImageLock"));
        p.Do("tap ButtonThemeTile 2", "wait 1.5");
        Assert.Contains("Buy this theme for 300", p.Texts());
        // At 100 gold the 300-gold theme cannot be bought, so the shop opens; Back and closing the
        // free-coins panel return to the purchase prompt.
        p.Do("tap ButtonYes", "wait 1.5");
        Assert.Contains("ButtonGold240", p.Buttons());
        p.Do("tap ButtonBack", "wait 1", "tap ButtonCloseFree1", "wait 1.5");
        Assert.Contains("ButtonYes", p.Buttons());
        p.Do("tap ButtonNo", "wait 1.5");
        Assert.Contains("ButtonThemeTile", p.Buttons());
        // Two taps add 200 gold, making 300, so the purchase goes through and gold falls to 0.
        // Tile 2 is saved as theme 1, and the unlock string begins with two set flags.
        p.Do("tap ButtonTest1", "tap ButtonTest1", "tap ButtonThemeTile 2", "wait 1.5", "tap ButtonYes", "wait 1.5");
        Assert.Equal(0, p.Gold);
        Assert.Equal("1", p.Saved("game_theme.txt"));
        Assert.StartsWith("11", p.Saved("game_theme_unlock.txt"));

        var again = p.Restart();
        again.Do("wait 1", "tap ButtonTheme", "wait 1.5");
        // First fails the test when no ImageCurrent mark sits at x 540; the assertion itself
        // always compares equal strings.
        Assert.Equal("ButtonThemeTile", again.Screen().First(i => i.Kind == "mark" && i.Name == "ImageCurrent" && i.X == 540) is var m ? "ButtonThemeTile" : "");
        // Reaching level 61 unlocks themes: one New mark on the menu and three in the theme list.
        again.Do("tap ButtonBack", "wait 1", "type InputFieldTest 61", "wait 1");
        Assert.Equal(1, again.Count("ImageNew"));
        again.Do("tap ButtonTheme", "wait 1.5");
        Assert.Equal(3, again.Count("ImageNew"));
        // Choosing tile 5 saves theme 4 and clears every New mark.
        again.Do("tap ButtonThemeTile 5", "wait 1");
        Assert.Equal("4", again.Saved("game_theme.txt"));
        Assert.Equal(0, again.Count("ImageNew"));
        again.Do("wait 12");
        int x1 = again.Screen().First(i => i.Name == "Cloud1").X;
        again.Do("wait 3");
        // On this theme, Cloud1 moves more than 50 px in 3 s.
        Assert.True(again.Screen().First(i => i.Name == "Cloud1").X > x1 + 50);
        Assert.Contains(again.Heard, h => h.EndsWith("particles") && h.StartsWith("Flock"));
    }

    [Fact]
    public void ShopAsksTheStoreAndGrantsOnlyPaidPurchases()
    {
        var p = new Player();
        // Unpaid purchases grant nothing, so gold stays at 100.
        p.Do("wait 1", "tap ButtonShop", "wait 1", "tap ButtonGold240", "tap ButtonBigBundle");
        Assert.Equal(100, p.Gold);
        Assert.DoesNotContain("ButtonGold28800", p.Buttons());
        // A downward drag scrolls the shop to bring up the 28800 pack; tapping it gives an empty
        // reply and no gold.
        p.Do("drag 540 500 540 1500");
        Assert.Equal("", p.Do("tap ButtonGold28800"));
        Assert.Equal(100, p.Gold);
        p.Do("drag 540 1500 540 500");
        Assert.Equal("", p.Saved("game_hint.txt"));
        // Each PayNextPurchase makes the following purchase succeed: 240 gold gives 340, then the
        // bundle adds 1340 for 1680 plus 2 hints.
        Store.PayNextPurchase();
        p.Do("tap ButtonGold240");
        Assert.Equal(340, p.Gold);
        Store.PayNextPurchase();
        p.Do("tap ButtonBigBundle");
        Assert.Equal(1680, p.Gold);
        Assert.Equal("2", p.Saved("game_hint.txt"));
        Store.PayNextPurchase();
        p.Do("tap ButtonNoAds");
        // No-ads is saved as a first byte of 1 in game_ads.txt.
        Assert.Equal(1, File.ReadAllBytes(Path.Combine(p.Data, "game_ads.txt"))[0]);
        p.Do("tap ButtonBack", "wait 1");
        Assert.Contains("ButtonVideo", p.Buttons());
        p.Do("tap ButtonCloseFree1", "wait 1.5");
        Assert.Contains("ButtonLevel", p.Buttons());
        p.Do("tap ButtonLevel", "wait 5", "tap ButtonShop", "wait 1", "tap ButtonBack", "wait 1", "tap ButtonCloseFree1", "wait 1");
        Assert.Contains("2", p.Texts());
        Assert.Contains("ButtonHint", p.Buttons());
    }

    [Fact]
    public void FreeCoinsPayForAWatchedVideo()
    {
        var p = new Player();
        // Claiming the video reward adds 20 gold, 100 → 120, and returns to the menu.
        p.Do("wait 1", "tap ButtonShop", "wait 1", "tap ButtonBack", "wait 1", "tap ButtonVideo", "wait 1");
        Assert.Contains("ButtonClaim", p.Buttons());
        p.Do("tap ButtonClaim", "wait 2");
        Assert.Equal(120, p.Gold);
        Assert.Contains("ButtonLevel", p.Buttons());
    }

    [Fact]
    public void SettingsSwitchAndRememberMusicAndSound()
    {
        var p = new Player();
        p.Do("wait 1", "tap ButtonSetting", "wait 1");
        // Music and sound both start ON and switch to OFF.
        Assert.Equal(2, p.Texts().Count(t => t == "ON"));
        p.Do("tap ButtonMusic", "tap ButtonSound", "wait 1");
        Assert.Equal(2, p.Texts().Count(t => t == "OFF"));
        p.Screen();
        // Clears what earlier reads reported, so only sounds from the link taps count.
        p.Heard.Clear();
        string urls = Printed(() => p.Do("tap ButtonSupport", "tap ButtonPrivacy"));
        Assert.Contains("mailto:support@studio.example", urls);
        Assert.Contains("https://studio.example/privacy-policy", urls);
        p.Screen();
        // With sound off, the button taps play no Click.
        Assert.DoesNotContain("Click", p.Heard);
        p.Do("tap ButtonSettingsClose", "wait 1");
        Assert.Contains("ButtonLevel", p.Buttons());

        var again = p.Restart();
        again.Do("wait 1", "tap ButtonSetting", "wait 1");
        // The OFF settings survive a restart, and turning sound back on makes the close tap play
        // Click.
        Assert.Equal(2, again.Texts().Count(t => t == "OFF"));
        again.Do("tap ButtonSound", "tap ButtonSettingsClose", "wait 1");
        again.Screen();
        Assert.Contains("Click", again.Heard);
    }

    [Fact]
    public void EscapeGoesBackAsEachScreenSetsOut()
    {
        var p = new Player();
        p.PlayFromMenu();
        p.Do("tap ButtonBonusWord", "wait 1");
        Assert.Contains("ButtonBonusClose", p.Buttons());
        // Escape closes the bonus panel first.
        p.Do("key escape", "wait 1");
        Assert.DoesNotContain("ButtonBonusClose", p.Buttons());
        var tile = p.Board().Keys.First();
        // A touch that began and moved holds a selection in progress when Escape arrives, and the
        // level must still be on screen afterwards.
        UnityEngine.Host.SetTouch(new UnityEngine.Vector2(tile.x, tile.y), UnityEngine.TouchPhase.Began);
        p.Game.Frames(1);
        UnityEngine.Host.SetTouch(new UnityEngine.Vector2(tile.x, tile.y), UnityEngine.TouchPhase.Moved);
        p.Game.Frames(1);
        UnityEngine.Host.SetTouch(new UnityEngine.Vector2(tile.x, tile.y), UnityEngine.TouchPhase.Moved);
        p.Do("key escape");
        p.Do("wait 1");
        Assert.Contains("ButtonHint", p.Buttons());
        // From the level, Escape goes back to the menu.
        p.Do("key escape", "wait 1.5");
        Assert.Contains("ButtonLevel", p.Buttons());
        // From the theme purchase prompt, Escape returns to the theme tiles, and one more Escape
        // returns to the menu.
        p.Do("tap ButtonTheme", "wait 1.5", "tap ButtonThemeTile 2", "wait 1.5", "key escape", "wait 1.5");
        Assert.Contains("ButtonThemeTile", p.Buttons());
        p.Do("key escape", "wait 1.5");
        Assert.Contains("ButtonLevel", p.Buttons());
        p.Do("type InputFieldTest 1", "wait 1");
        p.PlayFromMenu();
        p.Solve(Player.Level(0).ToList());
        // Escape during the completion screen does not leave it; after 3 s it moves on to level 2.
        p.Do("key escape", "wait 2");
        Assert.Contains("LEVEL 1 COMPLETE", p.Texts());
        p.Do("wait 3", "key escape", "wait 5");
        Assert.Contains("LEVEL 2", p.Texts());
    }

    [Fact]
    public void TestPanelAddsGoldSkipsSolvesAndSelectsLevels()
    {
        var p = new Player();
        p.Do("wait 2", "tap ButtonTest1");
        // One tap of the test button adds 100 gold, 100 → 200.
        Assert.Equal(200, p.Gold);
        Assert.Contains(p.Texts(), t => t.StartsWith("59.") || t.StartsWith("60"));
        // Empty, zero, too-high and non-numeric input all leave level 1 selected, while 2200 is
        // accepted below.
        foreach (string bad in new[] { "", "0", "2201", "abc" })
        {
            p.Do("type InputFieldTest " + bad, "wait 1");
            Assert.Contains("LEVEL 1", p.Texts());
        }
        p.PlayFromMenu();
        int tiles = p.Board().Count;
        // ButtonTest3 removes tiles from the board, and ButtonTest2 moves on to the next level.
        p.Do("tap ButtonTest3", "wait 2");
        Assert.True(p.Board().Count < tiles);
        p.Do("tap ButtonTest2", "wait 5");
        Assert.Contains("LEVEL 2", p.Texts());
        p.Do("type InputFieldTest 2200", "wait 1");
        Assert.Contains("LEVEL 2200", p.Texts());
    }

    [Fact]
    public void PromoBannerOpensItsAppAndShowsALoadedPicture()
    {
        var p = new Player();
        p.Do("wait 1");
        // Tapping the banner prints the link it opens.
        Assert.Contains("word-piles-2", Printed(() => p.Do("tap ButtonPromo")));
        string png = Path.Combine(p.Data, "banner.png");
        File.WriteAllBytes(png, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAIAAAADCAYAAAC56t6BAAAAEUlEQVR4nGP8z8DwnwEIGAEAIw0C/0p8OZcAAAAASUVORK5CYII="));
        var banner = UnityEngine.GameObject.Find("ButtonPromo").GetComponent<SmallReferences>();
        // A URI to a missing file leaves the badge hidden; the real file shows it, with a texture
        // 2 px wide.
        banner.ImageApp = new Uri(png + ".gone").AbsoluteUri;
        banner.LoadImage();
        p.Do("wait 0.1");
        Assert.Equal(0, p.Count("ImagePromoBadge"));
        banner.ImageApp = new Uri(png).AbsoluteUri;
        banner.LoadImage();
        p.Do("wait 0.1");
        Assert.Equal(1, p.Count("ImagePromoBadge"));
        Assert.Equal(2, banner.GetComponent<UnityEngine.UI.Image>().sprite.texture.width);
    }
}
