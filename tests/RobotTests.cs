// Issue 9: the robot, started by its cheat key in the main menu, plays a table and records its deck use.
using System.Linq;
using UnityEngine;
using Xunit;

public class RobotTests : HostDriver
{
    [Fact]
    public void RobotPlaysFirstTableFromMainMenuRecordsDeckUseAndResetDeletesIt()
    {
        UnityEngine.Random.seed = 9;
        NewPlayer();
        Run("type letmecheat", "key f11");
        // Until the result is saved; the next table soon refills the deck.
        for (int i = 0; i < 3000 && !World.Log.Any(l => l.StartsWith("Results saved")); i++)
            Engine.Step();

        Assert.Equal(1, PlayerPrefs.GetInt("Lvl1-1_count"));
        int used = PlayerPrefs.GetInt("Lvl1-1_max");
        Assert.Equal(used, PlayerPrefs.GetInt("Lvl1-1_min"));
        Assert.Equal(used, PlayerPrefs.GetFloat("Lvl1-1_avg"));
        Assert.Contains("Results saved. Level 1-1 : " + used + " used deck cards", World.Log);
        // Every draw the robot counted came off the deck, its added cards included.
        int added = 5 * World.Log.Count(l => l == "More deck cards cheated..");
        Assert.Equal(used, LevelConfig.Instance.deckCards[0] + added - CardDeck.Instance.CardsCount);
        Assert.Equal(2, PlayerManager.Instance.Player.GetCurrentStageResult().LastTableIndex);

        Run("key f12");
        Assert.False(PlayerPrefs.HasKey("Lvl1-1_count"));
        Assert.False(PlayerPrefs.HasKey("Lvl1-1_avg"));
    }
}
