using System.Collections.Generic;
using System.Linq;
using Xunit;

public class LevelTests
{
    /// <summary>Removes listed words by dragging until none is left on the board.</summary>
    static void Solve(Player p, List<string> words)
    {
        for (int tries = 0; words.Count > 0 && tries < 40; tries++)
        {
            string w = p.DragAnyWord(words);
            if (w != null) words.Remove(w); else p.Do("wait 1");
        }
        Assert.Empty(words);
    }

    [Fact]
    public void PlayingALevelToTheEndUnlocksTheNext()
    {
        var p = new Player();
        p.PlayFromMenu();
        Assert.Contains("LEVEL 1", p.Texts());
        var words = Player.Level(0).ToList();
        int tiles = p.Board().Count;
        Assert.Equal(words.Sum(w => w.Length), tiles);
        Assert.Equal(tiles, p.Count("ImageComplete"));

        var pair = p.Board().Keys.SelectMany(a => p.Board().Keys.Where(b => b.y == a.y && b.x > a.x && b.x - a.x < 140).Select(b => (a, b))).First();
        p.Do($"drag {pair.a.x} {pair.a.y} {pair.b.x} {pair.b.y}", "wait 1");
        Assert.Equal(tiles, p.Board().Count);

        string first = p.DragAnyWord(words);
        Assert.NotNull(first);
        words.Remove(first);
        Assert.Equal(tiles - first.Length, p.Board().Count);
        foreach (char c in first) Assert.Contains(c.ToString(), p.Texts().Where(t => t.Length == 1));

        Solve(p, words);
        p.Do("wait 2");
        Assert.Contains("LEVEL 1 COMPLETE", p.Texts());
        p.Do("wait 3");
        Assert.Contains("ButtonNext", p.Buttons());
        p.Do("tap ButtonNext", "wait 4");
        Assert.Contains("LEVEL 2", p.Texts());

        var again = p.Restart();
        again.Do("wait 2");
        Assert.Contains("LEVEL 2", again.Texts());
        Assert.Equal(100, again.Gold);
    }
}
