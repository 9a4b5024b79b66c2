using Xunit;

public class StartTests
{
    [Fact]
    public void FreshStartShowsTheMainMenuAndEscapeQuits()
    {
        var p = new Player();
        p.Do("wait 2");
        Assert.Contains("LEVEL 1", p.Texts());
        Assert.Equal(100, p.Gold);
        Assert.Contains("ButtonLevel", p.Buttons());
        Assert.Contains("ButtonTheme", p.Buttons());
        Assert.Equal("quit\n", p.Do("key escape"));
        Assert.True(p.Game.Quit);

        // saved progress that reached a theme the theme file does not hold yet unlocks it at start
        string data = System.IO.Directory.CreateTempSubdirectory("wordgame").FullName;
        System.IO.File.WriteAllText(System.IO.Path.Combine(data, "game_unlock.txt"), "15");
        var q = new Player(data);
        q.Do("wait 2");
        Assert.Contains("LEVEL 16", q.Texts());
        Assert.Equal(100, q.Gold);
        Assert.Equal(1, q.Count("ImageNew"));
    }
}
