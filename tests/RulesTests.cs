/*
 * Checks unlock and first-start rules through `Player` commands and screen queries. Themes unlock
 * by level, and their new marks survive a restart. Level-list locks follow the chapter boundary.
 * Empty save files (plus a one-byte theme file) must give the same defaults as a first start. A
 * long level must fit its larger board within fixed width and height limits.
 */
using System.IO;
using System.Linq;
using Xunit;

public class RulesTests
{
    [Fact]
    public void ThemesUnlockAtTheirLevelAndAreNewOnce()
    {
        var p = new Player();
        p.Do("wait 1", "type InputFieldTest 20", "tap ButtonTheme", "wait 1.5");
        // At level 20, seven themes are locked and one is marked new.
        Assert.Equal(7, p.Count("ImageLock"));
        Assert.Equal(1, p.Count("ImageNew"));
        p.Do("tap ButtonBack", "wait 1", "type InputFieldTest 21", "tap ButtonTheme", "wait 1.5");
        // Reaching level 21 unlocks one more theme, so locks drop to 6 and new marks rise to 2.
        Assert.Equal(6, p.Count("ImageLock"));
        Assert.Equal(2, p.Count("ImageNew"));
        p.Do("tap ButtonBack", "wait 1", "type InputFieldTest 21");
        // The restarted player must still show both new marks.
        var again = p.Restart();
        again.Do("wait 1", "tap ButtonTheme", "wait 1.5");
        Assert.Equal(2, again.Count("ImageNew"));
    }

    [Fact]
    public void LevelListLocksFollowTheChapterEdge()
    {
        var p = new Player();
        p.Do("wait 1", "type InputFieldTest 10", "tap ButtonLevelList", "wait 1.5");
        Assert.Equal(0, p.Count("ImageLock"));
        p.Do("tap ButtonChapter 2", "wait 1.5");
        // At level 10, all ten entries of chapter 2 are locked.
        Assert.Equal(10, p.Count("ImageLock"));
        p.Do("tap ButtonBack", "wait 1", "type InputFieldTest 11", "tap ButtonLevelList", "wait 1.5");
        Assert.Contains("CHAPTER 2", p.Texts());
        // At level 11, the list opens on chapter 2 with only its first entry unlocked.
        Assert.Equal(9, p.Count("ImageLock"));
        var current = p.Screen().First(i => i.Kind == "mark" && i.Name == "ImageCurrent");
        // The current marker shares its row with the text "11".
        Assert.Equal("11", p.Screen().First(i => i.Kind == "text" && i.Y == current.Y).Name);
    }

    [Fact]
    public void EmptySaveFilesStartAsAFirstStart()
    {
        string data = Directory.CreateTempSubdirectory("wordgame").FullName;
        // Every save file is empty except the theme file, which holds one zero byte.
        foreach (string f in new[] { "game_unlock", "game_gold", "game_hint", "game_theme_unlock", "game_music", "game_sound", "game_new_theme", "game_game_data", "game_bonus_need" })
            File.WriteAllText(Path.Combine(data, f + ".txt"), "");
        File.WriteAllBytes(Path.Combine(data, "game_theme.txt"), new byte[] { 0 });
        var p = new Player(data);
        p.Do("wait 2");
        Assert.Contains("LEVEL 1", p.Texts());
        Assert.Equal(100, p.Gold);
        p.Do("tap ButtonSetting", "wait 1");
        Assert.Equal(2, p.Texts().Count(t => t == "ON"));
        p.Do("tap ButtonSettingsClose", "wait 1", "tap ButtonTheme", "wait 1.5");
        Assert.Equal(8, p.Count("ImageLock"));
        // The current-theme marker must sit at x = 180, as on a fresh start.
        Assert.Equal(180, p.Screen().First(i => i.Kind == "mark" && i.Name == "ImageCurrent").X);
        p.Do("tap ButtonBack", "wait 1");
        p.PlayFromMenu();
        // The restored board has one tile per letter of the first level.
        Assert.Equal(Player.Level(0).Sum(w => w.Length), p.Board().Count);
    }

    [Fact]
    public void LongLevelsGetAWiderBoardOfSmallerTiles()
    {
        var p = new Player();
        p.Do("wait 1", "type InputFieldTest 2000");
        p.PlayFromMenu();
        var board = p.Board();
        var xs = board.Keys.Select(k => k.x).Distinct().OrderBy(x => x).ToList();
        var ys = board.Keys.Select(k => k.y).Distinct().OrderBy(y => y).ToList();
        // The smallest gap between neighbouring distinct x positions is taken as the tile step.
        int step = Enumerable.Range(1, xs.Count - 1).Min(i => xs[i] - xs[i - 1]);
        Assert.Equal(Player.Level(1999).Sum(w => w.Length), board.Count);
        Assert.True(Player.Level(1999).Sum(w => w.Length) > 50);
        Assert.InRange(xs.Count, 5, 10);
        Assert.True(step * xs.Count <= 1042 && step <= 130);
        // The vertical span plus one step, which covers the last row's tile, must stay within
        // 1240.
        Assert.True(ys.Last() - ys.First() + step <= 1240);
    }
}
