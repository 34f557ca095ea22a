/// <summary>
/// Records one stage's progress. Reset also clears Finished, while Replay keeps it but clears the
/// done flag and gold, returns LastTableIndex to 1, and fills all ten cardsLeft slots with -1.
/// </summary>
[SerializeAll]
public class StageResult
{
    public bool Finished { get; set; } 
    public int StageGold { get; set; }
    public bool CurrentlyDone { get; set; }

    private int lastTableIndex = 1;
    public int LastTableIndex
    {
        get
        {
            return lastTableIndex;
        }
        set
        {
            lastTableIndex = value;
        }
    }

    public int[] cardsLeft = new int[10];

    public void Reset()
    {
        Finished = false;

        Replay();
    }

    public void Replay()
    {
        CurrentlyDone = false;

        LastTableIndex = 1;
        StageGold = 0;

        for (int i = 0; i < cardsLeft.Length; i++)
        {
            cardsLeft[i] = -1;
        }
    }
}
