// Player profiles: what the main menu's list cannot ask for, an empty or unknown name to delete.
using System.Linq;
using Xunit;

public class PlayerManagerTests
{
    public PlayerManagerTests()
    {
        World.Reset();
    }

    [Fact]
    public void AnEmptyOrUnknownNameDeletesNoPlayer()
    {
        World.Immortals();
        PlayerManager players = PlayerManager.Instance;
        players.CreateNewPlayer("Bob");
        players.CreateNewPlayer("Ann");

        Assert.False(players.DeletePlayer(""));
        Assert.False(players.DeletePlayer("Zed"));
        Assert.Equal(new[] { "Bob", "Ann" }, players.PlayerPreviews.Select(p => p.Name).ToArray());
    }
}
