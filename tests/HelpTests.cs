/*
 * Drives the in-level helps end to end through Player, on a fresh data folder for each test. The
 * tests cover the hint, magnifier and shuffle buttons, and the idle jiggle. Each test reads gold,
 * on-screen marks and saved files after each tap, and checks that running out of gold opens the
 * shop. ButtonTest1 adds 100 gold per tap, which lets a test keep paying.
 */
using System.Linq;
using Xunit;

public class HelpTests
{
    [Fact]
    public void HintShowsLettersSpendsHintsThenGoldThenOpensTheShop()
    {
        var p = new Player();
        p.PlayFromMenu();
        // A watched video grants one hint: the button goes away and game_hint.txt holds 1.
        p.Do("tap ButtonWatchVideo", "wait 1");
        Assert.DoesNotContain("ButtonWatchVideo", p.Buttons());
        Assert.Equal("1", p.Saved("game_hint.txt"));
        // The saved hint is spent first: one slot letter is shown, the file drops to 0 and gold
        // stays at the starting 100.
        p.Do("tap ButtonHint", "wait 1");
        Assert.Equal(1, p.SlotLetters());
        Assert.Equal("0", p.Saved("game_hint.txt"));
        Assert.Equal(100, p.Gold);
        // Without saved hints a hint costs gold, 100 → 25, and a second slot letter is shown.
        p.Do("tap ButtonHint", "wait 1");
        Assert.Equal(2, p.SlotLetters());
        Assert.Equal(25, p.Gold);
        // At 25 gold a hint cannot be paid for, so the shop opens.
        p.Do("tap ButtonHint", "wait 1");
        Assert.Contains("ButtonGold240", p.Buttons());
        p.Do("tap ButtonBack", "wait 1", "tap ButtonCloseFree1", "wait 1");
        Assert.Contains("ButtonHint", p.Buttons());
        int tiles = p.Board().Count;
        for (int i = 0; i < 6; i++) p.Do("tap ButtonTest1");
        // Hinting repeatedly must finish a word and take its tiles off the board within 8 taps.
        for (int i = 0; i < 8 && p.Board().Count == tiles; i++) p.Do("tap ButtonHint", "wait 2");
        Assert.True(p.Board().Count < tiles);
    }

    [Fact]
    public void MagnifierMarksLettersThenRemovesTheWordByItself()
    {
        var p = new Player();
        p.PlayFromMenu();
        // One magnifier tap marks one tile red and costs 100 gold, 100 → 0.
        p.Do("tap ButtonMagnifier", "wait 1");
        Assert.Equal(1, p.Count("TileRed"));
        Assert.Equal(0, p.Gold);
        p.Do("tap ButtonMagnifier", "wait 1");
        Assert.Contains("ButtonGold240", p.Buttons());
        p.Do("tap ButtonBack", "wait 1", "tap ButtonCloseFree1", "wait 1");
        int tiles = p.Board().Count;
        for (int i = 0; i < 8; i++) p.Do("tap ButtonTest1");
        for (int i = 0; i < 8 && p.Board().Count == tiles; i++)
        {
            p.Do("tap ButtonMagnifier", "wait 2");
            // Each paid tap either marks more tiles or has already removed a word.
            Assert.True(p.Count("TileRed") > 1 || p.Board().Count < tiles);
        }
        Assert.True(p.Board().Count < tiles);
        // When the word goes, the red marks go with it.
        Assert.Equal(0, p.Count("TileRed"));

        // the player leaves, or the app ends, right after the magnifier's last letter: the level
        // comes back playable, with that word gone and no magnifier pending
        tiles = p.Board().Count;
        MagnifyAWordAway(p);
        p.Do("tap ButtonBack", "wait 2");
        p.PlayFromMenu();
        Assert.Equal(0, p.Count("TileRed"));
        // At most one word's tiles may be gone, bounded by the longest word of level 1.
        Assert.True(p.Board().Count >= tiles - Player.Level(0).Max(w => w.Length));
        MagnifyAWordAway(p);
        // Restart reuses the same data folder, so the saved progress is what comes back.
        var again = p.Restart();
        again.PlayFromMenu();
        Assert.Equal(0, again.Count("TileRed"));
        Assert.Contains("ButtonMagnifier", again.Buttons());
    }

    /// <summary>Taps the magnifier until a tap costs nothing: the tap before it ended a word.</summary>
    static void MagnifyAWordAway(Player p)
    {
        for (int i = 0; i < 8; i++) p.Do("tap ButtonTest1");
        // Do returns the commands' joined replies, so a non-empty reply also ends the loop; the
        // loop is capped at 12 taps.
        for (int gold = p.Gold, i = 0; i < 12 && p.Do("tap ButtonMagnifier", "wait 0.1") == "" && p.Gold < gold; i++) gold = p.Gold;
    }

    [Fact]
    public void ShuffleLaysTheLettersOutAnewForGold()
    {
        var p = new Player();
        p.PlayFromMenu();
        var before = p.Board();
        // Shuffle costs 50 gold and keeps the same letters but changes at least one letter's
        // position.
        p.Do("tap ButtonReset", "wait 2");
        var after = p.Board();
        Assert.Equal(50, p.Gold);
        Assert.Equal(before.Values.OrderBy(c => c), after.Values.OrderBy(c => c));
        Assert.NotEqual(before.OrderBy(k => k.Key).Select(k => k.Value + "" + k.Key), after.OrderBy(k => k.Key).Select(k => k.Value + "" + k.Key));
        // The next shuffle drops gold to 0, and the one after that cannot be paid for, so the shop
        // opens.
        p.Do("tap ButtonReset", "wait 2", "tap ButtonReset", "wait 1");
        Assert.Contains("ButtonGold240", p.Buttons());
    }

    [Fact]
    public void IdleBoardJigglesTheMagnifier()
    {
        var p = new Player();
        p.PlayFromMenu();
        // Heard grows only when Screen reads the display, so the read after 21 idle seconds
        // gathers what the idle period reported.
        p.Screen();
        p.Do("wait 21");
        p.Screen();
        Assert.Contains("HintJiggle", p.Heard);
        Assert.Contains("ButtonMagnifier ButtonMagnifierVibration", p.Heard);
    }
}
