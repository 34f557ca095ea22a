/*
 * Keeps per-level used-card statistics in PlayerPrefs: a running average, a count, a minimum and a
 * maximum, each under its own key built from the stage and level index. SaveResults reads the four
 * stored values, folds in one new sample, writes them back and flushes to disk. ResetResults
 * deletes the keys for stages 1 to 20 and levels 1 to 10.
 */
using System.Linq;
using UnityEngine;

public class RobotResults
{
	// stageIndex[1 - 20]
	// levelIndex [1 - 10]
	
	public void SaveResults(int stageIndex, int levelIndex, int usedCards)
	{
		// Missing keys read as average 0, count 0, min 999 and max 0, so the first sample alone
		// sets the average and max, and also the min when it is below 999.
		float oldSavedAvg = LoadAvg(stageIndex, levelIndex);
		int oldSavedCount = LoadCount(stageIndex, levelIndex);
		int oldSavedMin = LoadMin(stageIndex, levelIndex);
		int oldSavedMax = LoadMax(stageIndex, levelIndex);
		
		// The old average times the count gives back the old total. For example, an average of 10
		// over 3 samples plus a sample of 14 gives (30 + 14) / 4 = 11. Because the average is a
		// float, the division does not truncate.
		float newAvg = ((oldSavedAvg * oldSavedCount) + usedCards) / (oldSavedCount + 1);
		int newCount = oldSavedCount + 1;
		int newMin = Mathf.Min(oldSavedMin, usedCards);
		int newMax = Mathf.Max(oldSavedMax, usedCards);
		
		SaveAvg(stageIndex, levelIndex, newAvg);
		SaveCount(stageIndex, levelIndex, newCount);
		SaveMin(stageIndex, levelIndex, newMin);
		SaveMax(stageIndex, levelIndex, newMax);

		PlayerPrefs.Save();
	}

	/// <summary>
	/// Keys take the form "Lvl3-7_avg". Changing this format leaves earlier stored values unread,
	/// and ResetResults would no longer delete them.
	/// </summary>
	private string MakeLvlPrefix(int stageIndex, int levelIndex)
	{
		return "Lvl" + stageIndex + "-" + levelIndex + "_";
	}
	private string MakeLvlAvgKey(int stageIndex, int levelIndex)
	{
		return MakeLvlPrefix(stageIndex, levelIndex) + "avg";
	}

	private string MakeLvlCountKey(int stageIndex, int levelIndex)
	{
		return MakeLvlPrefix(stageIndex, levelIndex) + "count";
	}

	private string MakeLvlMinKey(int stageIndex, int levelIndex)
	{
		return MakeLvlPrefix(stageIndex, levelIndex) + "min";
	}

	private string MakeLvlMaxKey(int stageIndex, int levelIndex)
	{
		return MakeLvlPrefix(stageIndex, levelIndex) + "max";
	}
	
	private float LoadAvg(int stageIndex, int levelIndex)
	{
		string key = MakeLvlAvgKey(stageIndex, levelIndex);
		return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetFloat(key) : 0;
	}

	private int LoadCount(int stageIndex, int levelIndex)
	{
		string key = MakeLvlCountKey(stageIndex, levelIndex);
		return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetInt(key) : 0;
	}

	private int LoadMin(int stageIndex, int levelIndex)
	{
		string key = MakeLvlMinKey(stageIndex, levelIndex);
		// 999 stands for "no minimum yet", so Mathf.Min takes the first real sample.
		return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetInt(key) : 999;
	}

	private int LoadMax(int stageIndex, int levelIndex)
	{
		string key = MakeLvlMaxKey(stageIndex, levelIndex);
		return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetInt(key) : 0;
	}

	private void SaveAvg(int stageIndex, int levelIndex, float avg)
	{
		string key = MakeLvlAvgKey(stageIndex, levelIndex);
		PlayerPrefs.SetFloat(key, avg);
	}

	private void SaveCount(int stageIndex, int levelIndex, int count)
	{
		string key = MakeLvlCountKey(stageIndex, levelIndex);
		PlayerPrefs.SetInt(key, count);
	}

	private void SaveMin(int stageIndex, int levelIndex, int min)
	{
		string key = MakeLvlMinKey(stageIndex, levelIndex);
		PlayerPrefs.SetInt(key, min);
	}

	private void SaveMax(int stageIndex, int levelIndex, int max)
	{
		string key = MakeLvlMaxKey(stageIndex, levelIndex);
		PlayerPrefs.SetInt(key, max);
	}

	public void ResetResults()
	{
		// Only this 20 by 10 index range is cleared, so keys saved for other indices remain.
		for (int stageIndex = 1; stageIndex <= 20; stageIndex++)
		{
			for (int levelIndex = 1; levelIndex <= 10; levelIndex++)
			{
				PlayerPrefs.DeleteKey(MakeLvlAvgKey(stageIndex, levelIndex));
				PlayerPrefs.DeleteKey(MakeLvlCountKey(stageIndex, levelIndex));
				PlayerPrefs.DeleteKey(MakeLvlMinKey(stageIndex, levelIndex));
				PlayerPrefs.DeleteKey(MakeLvlMaxKey(stageIndex, levelIndex));
			}
		}
		
		PlayerPrefs.Save();
	}
}
