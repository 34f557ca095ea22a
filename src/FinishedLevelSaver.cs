/*
 * Folds the results of a just-finished table into the player's saved state and then saves it.
 * Gold, experience and best combo come from the card manager. The current stage result records
 * that table's gold and cards left, and finishing the tenth table can unlock the next stage. Wild
 * card ranks and per-suit mana are copied in before the save.
 */
using UnityEngine;

public class FinishedLevelSaver
{
	public FinishedLevelSaver()
	{
	}

    public void Save()
    {
        PlayerManager.Instance.Player.Gold += CardManager.Instance.LevelTotal;

        PlayerManager.Instance.Player.Exp += CardManager.Instance.LevelExp;

        PlayerManager.Instance.Player.BiggestCombo = Mathf.Max(PlayerManager.Instance.Player.BiggestCombo, CardManager.Instance.MaxCardStreak);

        StageResult stageResult = PlayerManager.Instance.Player.GetCurrentStageResult();
        stageResult.StageGold += CardManager.Instance.LevelTotal;
        // LastTableIndex is 1-based for the table just played, so table 3 writes its count into
        // slot 2.
        stageResult.cardsLeft[stageResult.LastTableIndex - 1] = MasterLevelManager.Instance.CardsLeft();
        if (stageResult.LastTableIndex == 10)
        {
            stageResult.Finished = true;
            stageResult.CurrentlyDone = true;
            // The next stage is unlocked only when replaying the furthest one reached, and only
            // while its index is below 20, so LastStageIndex never goes past 20 here.
            if (PlayerManager.Instance.Player.CurrentStageIndex == PlayerManager.Instance.Player.LastStageIndex && PlayerManager.Instance.Player.CurrentStageIndex < 20)
            {
                PlayerManager.Instance.Player.LastStageIndex++;
                PlayerManager.Instance.Player.GetStageResult(PlayerManager.Instance.Player.LastStageIndex).Reset();
            }
        }

        // The increment comes after the check, so finishing table 10 leaves LastTableIndex at 11.
        stageResult.LastTableIndex++;

        PlayerManager.Instance.Player.SetWildCardRanks(WildCardInventory.Instance.GetWildCardRanks());

        PlayerManager.Instance.Player.ManaClubs = SpellManager.Instance.GetManaByColor(CardDefinition.CARD_COLOR.CLUBS);
        PlayerManager.Instance.Player.ManaDiamonds = SpellManager.Instance.GetManaByColor(CardDefinition.CARD_COLOR.DIAMONDS);
        PlayerManager.Instance.Player.ManaSpades = SpellManager.Instance.GetManaByColor(CardDefinition.CARD_COLOR.SPADES);
        PlayerManager.Instance.Player.ManaHearts = SpellManager.Instance.GetManaByColor(CardDefinition.CARD_COLOR.HEARTS);
        PlayerManager.Instance.SaveCurrentPlayer();
    }
}
