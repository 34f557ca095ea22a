// Player profiles kept in PlayerPrefs: created, switched, loaded on the next run, deleted.
using System.Linq;
using Xunit;

public class PlayerManagerTests
{
    public PlayerManagerTests()
    {
        World.Reset();
    }

    static string[] Names()
    {
        return PlayerManager.Instance.PlayerPreviews.Select(p => p.Name).ToArray();
    }

    [Fact]
    public void PlayersAreSavedSwitchedAndTheLastOneLoadsOnTheNextRun()
    {
        Player player = World.Immortals();
        PlayerManager players = PlayerManager.Instance;
        Assert.False(players.LastPlayerExists);
        players.CreateNewPlayer("Ann");
        player.Gold = 70;
        players.SaveCurrentPlayer();
        players.CreateNewPlayer("Bob");
        Assert.Equal(0, player.Gold);
        players.SetCurrentPlayer("Ann");
        Assert.Equal(70, player.Gold);

        World.Restart();
        player = World.Immortals();
        Assert.Equal("Ann", PlayerManager.Instance.LastPlayer);
        Assert.Equal("Ann", player.Name);
        Assert.Equal(70, player.Gold);
        Assert.Equal(new[] { "Ann", "Bob" }, Names());
    }

    [Fact]
    public void OnlyAnExistingPlayerOtherThanTheCurrentOneIsDeleted()
    {
        World.Immortals();
        PlayerManager players = PlayerManager.Instance;
        players.CreateNewPlayer("Bob");
        players.CreateNewPlayer("Ann");

        Assert.False(players.DeletePlayer("Ann"));
        Assert.False(players.DeletePlayer(""));
        Assert.False(players.DeletePlayer("Zed"));
        Assert.True(players.DeletePlayer("Bob"));

        World.Restart();
        World.Immortals();
        Assert.Equal(new[] { "Ann" }, Names());
    }
}
