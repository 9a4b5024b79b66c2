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
    }
}
