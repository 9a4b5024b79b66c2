/*
 * Drives a `Player` through scripted commands passed to `Do` (taps, typing, drags and waits), then
 * reads its texts, buttons, screen items, board, tile counts and gold to check how progress is
 * kept. One test follows word meanings from a found level word and from two bonus words. One
 * checks that a half-finished board comes back unchanged, both in the same session and after a
 * restart. One checks the gift given after level 10.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class ProgressTests
{
    [Fact]
    public void FoundAndBonusWordsOpenTheirMeanings()
    {
        var p = new Player();
        p.PlayFromMenu();
        var words = Player.Level(0).ToList();
        string w = p.DragAnyWord(words);
        p.Do("wait 1", "tap ButtonComplete", "wait 1");
        var texts = p.Texts();
        Assert.Contains(w, texts);
        // The meaning panel must show a first numbered entry, as either a noun or a verb.
        Assert.Contains(texts, t => t.Contains("1.(noun)") || t.Contains("1.(verb)"));
        p.Do("tap ButtonWordClose", "wait 1");
        Assert.Contains("ButtonHint", p.Buttons());
        Assert.DoesNotContain("ButtonWordClose", p.Buttons());

        // Bonus candidates are words that have meanings but are neither in the level list nor the
        // word already found.
        var bonus = Player.Meanings().Where(x => !words.Contains(x) && x != w).ToList();
        var found = new List<string>();
        // Up to 60 tries. When no candidate can be dragged, the board is reset and the loop
        // retries. `Except(found)` keeps one bonus word from being counted twice.
        for (int i = 0; found.Count < 2 && i < 60; i++)
            if (p.DragAnyWord(bonus.Except(found)) is string b) found.Add(b); else p.Do("tap ButtonTest1", "tap ButtonReset", "wait 1");
        Assert.Equal(2, found.Count);
        p.Do("tap ButtonBonusWord", "wait 1");
        var shown = p.Screen();
        var at = found.Select(f => shown.First(i => i.Kind == "text" && i.Name == f)).Select(i => (i.X, i.Y)).ToList();
        Assert.NotEqual(at[0], at[1]);
        // `FindIndex` is zero-based and gives -1 on a miss, so adding one turns it into the number
        // that `tap` takes.
        int older = shown.Where(i => i.Name == "ButtonTextWord").ToList().FindIndex(i => (i.X, i.Y) == at[0]) + 1;
        p.Do($"tap ButtonTextWord {older}", "wait 1");
        // The first found word must appear lowercased inside size-70 markup.
        Assert.Contains(p.Texts(), t => t.Contains("<size=70>" + found[0].ToLower() + "</size>"));
    }

    [Fact]
    public void AHalfDoneLevelComesBackAsItWasLeft()
    {
        var p = new Player();
        p.PlayFromMenu();
        string w = p.DragAnyWord(Player.Level(0));
        p.Do("wait 1", "tap ButtonTest1", "tap ButtonMagnifier", "wait 1");
        // This snapshot is compared after leaving the level and after restarting.
        var board = p.Board();
        Assert.Equal(1, p.Count("TileRed"));
        p.Do("tap ButtonBack", "wait 2");
        Assert.Contains("ButtonLevel", p.Buttons());
        // Both the live player and a restarted copy must restore the same board and red tile.
        foreach (var again in new[] { p, p.Restart() })
        {
            again.PlayFromMenu();
            Assert.Equal(board, again.Board());
            Assert.Equal(1, again.Count("TileRed"));
            Assert.Contains("ButtonComplete", again.Buttons());
            again.Do("tap ButtonBack", "wait 2");
        }
    }

    [Fact]
    public void EveryTenthLevelGivesAGiftToCollect()
    {
        var p = new Player();
        p.Do("wait 1", "type InputFieldTest 10", "wait 1");
        Assert.Contains("LEVEL 10", p.Texts());
        p.PlayFromMenu();
        // `Level` is zero-based, so index 9 is level 10.
        p.Solve(Player.Level(9).ToList());
        int gold = p.Gold;
        p.Do("wait 6");
        Assert.Equal(1, p.Count("ImageGiftOpen"));
        // The gift adds 25 gold on opening, and collecting it adds another 25, for 50 in total.
        Assert.Equal(gold + 25, p.Gold);
        p.Do("tap ButtonCollect", "wait 2");
        Assert.Equal(gold + 50, p.Gold);
        p.Do("wait 2", "tap ButtonNext", "wait 4");
        Assert.Contains("LEVEL 11", p.Texts());
    }
}
