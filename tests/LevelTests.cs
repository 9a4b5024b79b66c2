/*
 * LevelTests plays level 1 from the menu to completion and checks the unlock, the restart and the
 * slot layout on a scaled canvas. BonusTests drags words from the meanings file that are not in
 * the level. It checks the bonus meter's saved count, its payout and the limit of one payout when
 * the meter is full. Both classes find and drag words through Player's board reading and reshuffle
 * when no wanted word lies straight.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class LevelTests
{
    [Fact]
    public void PlayingALevelToTheEndUnlocksTheNext()
    {
        var p = new Player();
        p.PlayFromMenu();
        Assert.Contains("LEVEL 1", p.Texts());
        // Level 1's words are read from the first line of the level file.
        var words = Player.Level(0).ToList();
        int tiles = p.Board().Count;
        // Each letter of each word is one tile and one completion slot.
        Assert.Equal(words.Sum(w => w.Length), tiles);
        Assert.Equal(tiles, p.Count("ImageComplete"));

        // Two tiles on one row, less than 140 px apart, left to right; the test expects dragging
        // across them to match nothing.
        var pair = p.Board().Keys.SelectMany(a => p.Board().Keys.Where(b => b.y == a.y && b.x > a.x && b.x - a.x < 140).Select(b => (a, b))).First();
        p.Do($"drag {pair.a.x} {pair.a.y} {pair.b.x} {pair.b.y}", "wait 1");
        Assert.Equal(tiles, p.Board().Count);

        string first = p.DragAnyWord(words);
        Assert.NotNull(first);
        words.Remove(first);
        Assert.Equal(tiles - first.Length, p.Board().Count);
        // Each letter of the found word now appears as a single-letter text on screen.
        foreach (char c in first) Assert.Contains(c.ToString(), p.Texts().Where(t => t.Length == 1));
        // The Y position of the item named after the word is kept to check how far it moves on
        // completion.
        int y = p.Screen().First(i => i.Name == first).Y;

        p.Solve(words);
        p.Do("wait 2");
        Assert.Contains("LEVEL 1 COMPLETE", p.Texts());
        // On completion that item sits about 100 px higher, within ±2 px.
        Assert.InRange(p.Screen().First(i => i.Name == first).Y, y - 102, y - 98);
        p.Do("wait 3");
        Assert.Contains("ButtonNext", p.Buttons());
        p.Do("tap ButtonNext", "wait 4");
        Assert.Contains("LEVEL 2", p.Texts());

        var again = p.Restart();
        again.Do("wait 2");
        // The restarted game opens on level 2 with gold unchanged at 100.
        Assert.Contains("LEVEL 2", again.Texts());
        Assert.Equal(100, again.Gold);

        // on a scaled canvas, as a canvas scaler makes it, each row of word slots stays centred
        foreach (var canvas in new[] { "CanvasGameText", "CanvasGameTextButton" })
            UnityEngine.GameObject.Find(canvas).transform.localScale = new UnityEngine.Vector3(0.5f, 0.5f, 1);
        again.PlayFromMenu();
        // Grouping by Y gives one row of slots; min X + max X near 1080 means the row is centred
        // on x 540 within 1 px. For example, slots from 300 to 780 sum to 1080.
        foreach (var row in again.Screen().Where(i => i.Name == "ImageComplete").GroupBy(i => i.Y))
            Assert.InRange(row.Min(i => i.X) + row.Max(i => i.X), 1078, 1082);
    }
}

public class BonusTests
{
    [Fact]
    public void BonusWordsFillTheMeterAndPayGold()
    {
        var p = new Player();
        p.PlayFromMenu();
        var level = Player.Level(0);
        // Bonus candidates are the words in the meanings file that are not level 1's words.
        var bonus = Player.Meanings().Where(w => !level.Contains(w)).ToList();
        var found = new List<string>();
        // When no candidate lies straight, the test adds gold and shuffles, then tries again, up
        // to 100 times.
        for (int tries = 0; found.Count < 5 && tries < 100; tries++)
        {
            string w = p.DragAnyWord(bonus.Except(found));
            if (w == null)
            {
                p.Do("tap ButtonTest1", "tap ButtonReset", "wait 1");
                continue;
            }
            found.Add(w);
            if (found.Count == 1)
            {
                // The first bonus word saves a count of 1, appears in the bonus panel, and is not
                // counted again when dragged a second time.
                Assert.Equal("1", p.Saved("game_bonus_count.txt"));
                p.Do("tap ButtonBonusWord", "wait 1");
                Assert.Contains(w, p.Texts());
                p.Do("tap ButtonBonusClose", "wait 1");
                p.DragAnyWord(new[] { w });
                Assert.Equal("1", p.Saved("game_bonus_count.txt"));
            }
        }
        Assert.Equal(5, found.Count);
        int gold = p.Gold;
        // After five words the payout adds 10 gold, raises the saved need to 10 and resets the
        // count to 0.
        p.Do("wait 4");
        Assert.Equal(gold + 10, p.Gold);
        Assert.Equal("10", p.Saved("game_bonus_need.txt"));
        Assert.Equal("0", p.Saved("game_bonus_count.txt"));

        // a second bonus word found while the full meter waits to pay out is not paid twice
        System.IO.File.WriteAllText(System.IO.Path.Combine(p.Data, "game_bonus_count.txt"), "9");
        var again = p.Restart();
        again.PlayFromMenu();
        // Shuffles until at least two unfound bonus words lie straight at once.
        for (int tries = 0; tries < 100 && again.Board() is var board && bonus.Except(found).Count(w => Player.Find(w, board) != null) < 2; tries++)
            again.Do("tap ButtonTest1", "tap ButtonReset", "wait 1");
        gold = again.Gold;
        // The first drag fills the meter and the second one lands while the payout is pending.
        found.Add(again.DragAnyWord(bonus.Except(found)));
        Assert.NotNull(again.DragAnyWord(bonus.Except(found)));
        again.Do("wait 4");
        // The need rises to 20 and gold rises by 15.
        Assert.Equal("20", again.Saved("game_bonus_need.txt"));
        Assert.Equal(gold + 15, again.Gold);
    }
}
