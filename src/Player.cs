/*
 * Holds one player's saved progress and registers itself with PlayerManager on start, also setting
 * the sprite names CardDefinition uses. The gold, artifact, dragon level, hatching and experience
 * setters post NotificationCenter messages so listeners can refresh. Stages, spells and table
 * checks use 1-based indexes into fixed arrays, artifacts and tutorials are stored as bit masks,
 * and experience is capped by the dragon level. MakeNewPlayer resets the fields a fresh profile
 * needs and loads the experience thresholds from DataProvider.
 */
using UnityEngine;
using System.Collections.Generic;

public class Player : MonoBehaviour {

	// Use this for initialization
	void Start () {

        PlayerManager.Instance.Player = this;

        CardDefinition.CoverSpriteName = "Cards_Cover";
        CardDefinition.StoneSpriteName = "Card_Stone";
        CardDefinition.BushSpriteName = "Card_Leafs";
        CardDefinition.ThornsSpriteName = "Card_Thorns";
	}

    #region Name

    [SerializeField]
    private string myName = string.Empty;
    public string Name
    {
        get
        {
            return myName;
        }
        set
        {
            myName = value;
        }
    }

    #endregion

    #region Gold

    [SerializeField]
    private int gold;
    public int Gold
    {
        get
        {
            return gold;
        }
        set
        {
            gold = value;

            // Fires on every assignment, even when the value is unchanged.
            NotificationCenter.DefaultCenter.PostNotification(gameObject, "GoldChanged");
        }
    }

    [SerializeField]
    private int lastStageGold;
    public int LastStageGold
    {
        get
        {
            return lastStageGold;
        }
        private set
        {
            lastStageGold = value;
        }
    }

    [SerializeField]
    private int biggestCombo;
    public int BiggestCombo
    {
        get
        {
            return biggestCombo;
        }
        set
        {
            biggestCombo = value;
        }
    }

    #endregion

    #region Stage/Level

    [SerializeField]
    private int lastStageIndex = 1;
    public int LastStageIndex
    {
        get
        {
            return lastStageIndex;
        }
        set
        {
            lastStageIndex = value;
        }
    }

    [SerializeField]
    private int currentStageIndex = 1;
    public int CurrentStageIndex
    {
        get
        {
            return currentStageIndex;
        }
        set
        {
            currentStageIndex = value;
        }
    }

    /// <summary>
    /// One result per stage, reached through GetStageResult with stage numbers 1 to 20; stage 1
    /// maps to slot 0 and stage 20 to slot 19.
    /// </summary>
    [SerializeThis]
    private StageResult[] stageResults = new StageResult[20];

    #endregion

    #region Mana

    [SerializeField]
    public int manaClubs = 0;
    public int ManaClubs
    {
        get
        {
            return manaClubs;
        }
        set
        {
            manaClubs = value;
        }
    }

    [SerializeField]
    public int manaSpades = 0;
    public int ManaSpades
    {
        get
        {
            return manaSpades;
        }
        set
        {
            manaSpades = value;
        }
    }

    [SerializeField]
    public int manaHearts = 0;
    public int ManaHearts
    {
        get
        {
            return manaHearts;
        }
        set
        {
            manaHearts = value;
        }
    }

    [SerializeField]
    public int manaDiamonds = 0;
    public int ManaDiamonds
    {
        get
        {
            return manaDiamonds;
        }
        set
        {
            manaDiamonds = value;
        }
    }

    #endregion

    [SerializeThis]
    private List<int> wildCardRanks = new List<int>();

    #region Results

    /// <summary>
    /// Stage numbers are 1-based, so 0 or anything above 20 falls outside the array and throws.
    /// </summary>
    public StageResult GetStageResult(int stageIndex)
    {
        return stageResults[stageIndex - 1];
    }

    public StageResult GetCurrentStageResult()
    {
        return GetStageResult(CurrentStageIndex);
    }

    /// <summary>
    /// Returns the stored list itself, so changes made by the caller alter the player's ranks.
    /// </summary>
    public List<int> GetWildCardRanks()
    {
        return wildCardRanks;
    }

    public void SetWildCardRanks(List<int> ranks)
    {
        wildCardRanks = ranks;
    }

    #endregion

    #region Artifacts

    /// <summary>
    /// Each value is a separate bit, so several artifacts fit in the one artifacts integer.
    /// </summary>
    public enum ARTIFACT_TYPE
    {
        CHEST = 0x1,
        LEGGINGS = 0x2,
        HELM = 0x4,
        SHIELD = 0x8,
        SWORD = 0x10,
        RING = 0x20,
        BELT = 0x40,
        GLOVES = 0x80,
        BOOTS = 0x100
    }

    [SerializeThis]
    private int artifacts;

    /// <summary>
    /// Tests one bit: with artifacts equal to 0x5, CHEST and HELM report true and LEGGINGS false.
    /// </summary>
    public bool HasArtifact(ARTIFACT_TYPE artifact)
    {
        return (artifacts & (int)(artifact)) > 0;
    }

    /// <summary>
    /// Setting an artifact twice leaves the mask unchanged but still posts ArtifactsChanged.
    /// </summary>
    public void SetArtifact(ARTIFACT_TYPE artifact)
    {
        artifacts |= (int)artifact;

        NotificationCenter.DefaultCenter.PostNotification(gameObject, "ArtifactsChanged");
    }

    #endregion

    #region Tutorials

    [SerializeThis]
    public int tutorials;

    public enum TUTORIAL_TYPE
    {
        LEARN = 0x1,
        CIRCLE = 0x2,
        COMBO = 0x4,
        HAMMER = 0x8,
        SWORD = 0x10,
        SHIELD = 0x20,
        WILD_CARD = 0x40,
        DRAGON = 0x80,
        SHOP = 0x100,
        SKILLS = 0x200,
        DRAGON_SKILLS = 0x400,
        FAIL = 0x800,
        SHOP_BUTTON = 0x1000
    }

    /// <summary>
    /// Works like HasArtifact on the tutorials mask; SetTutorialSeen marks a tutorial without
    /// posting any notification.
    /// </summary>
    public bool SeenTutorial(TUTORIAL_TYPE tutorial)
    {
        return (tutorials & (int)tutorial) > 0;
    }

    public void SetTutorialSeen(TUTORIAL_TYPE tutorial)
    {
        tutorials |= (int)tutorial;
    }

    #endregion

    #region Dragon

    [SerializeField]
    private int dragonLvl = 0;
    public int DragonLvl
    {
        get
        {
            return dragonLvl;
        }
        set
        {
            dragonLvl = value;

            NotificationCenter.DefaultCenter.PostNotification(gameObject, "DragonLvlChanged");
        }
    }

    [SerializeField]
    private bool dragonHatched = false;
    public bool DragonHatched
    {
        get
        {
            return dragonHatched;
        }
        set
        {
            dragonHatched = value;

            NotificationCenter.DefaultCenter.PostNotification(gameObject, "DragonHatchedChanged");
        }
    }

    /// <summary>
    /// True once the player has moved past stage 1, or within stage 1 has reached a table index
    /// above 3.
    /// </summary>
    public bool CanDragonBeHatched
    {
        get
        {
            return LastStageIndex > 1 || GetStageResult(1).LastTableIndex > 3;
        }
    }

    [SerializeField]
    private int exp;
    public int Exp
    {
        get
        {
            return exp;
        }
        set
        {
            // Experience is clamped to the current level's cap: at DragonLvl 1 with the default
            // thresholds, assigning 1500 stores 1000, and at DragonLvl 0 the cap is 0.
            exp = Mathf.Min(value, CurrentExpCap);

            NotificationCenter.DefaultCenter.PostNotification(gameObject, "ExpChanged");
        }
    }

    [SerializeThis]
    private int lvl2Exp = 1000;
    [SerializeThis]
    private int lvl3Exp = 3000;
    [SerializeThis]
    private int lvl4Exp = 6000;

    /// <summary>
    /// Upper experience bound for the current dragon level: level 1 uses lvl2Exp, level 2 lvl3Exp,
    /// and level 3 or above lvl4Exp.
    /// </summary>
    public int CurrentExpCap
    {
        get
        {
            if (DragonLvl == 0)
            {
                return 0;
            }
            else if (DragonLvl == 1)
            {
                return lvl2Exp;
            }
            else if (DragonLvl == 2)
            {
                return lvl3Exp;
            }
            else if (DragonLvl == 3)
            {
                return lvl4Exp;
            }
            else
            {
                return lvl4Exp;
            }
        }
    }

    /// <summary>
    /// Lower bound of the current level's experience range, pairing with CurrentExpCap; from level
    /// 4 up both return lvl4Exp, so the range is empty.
    /// </summary>
    public int CurrentLvlExpStart
    {
        get
        {
            if (DragonLvl == 0)
            {
                return 0;
            }
            else if (DragonLvl == 1)
            {
                return 0;
            }
            else if (DragonLvl == 2)
            {
                return lvl2Exp;
            }
            else if (DragonLvl == 3)
            {
                return lvl3Exp;
            }
            else
            {
                return lvl4Exp;
            }
        }
    }

    #endregion

    #region Spells
    
    public enum SPELL_TYPE
    {
        SPELL_1_A,
        SPELL_1_B,
        SPELL_2_A,
        SPELL_2_B,
        SPELL_3_A,
        SPELL_3_B,
        SPELL_4_A,
        SPELL_4_B,
        NONE
    }
    
    /// <summary>
    /// One slot per spell level 1 to 4, where NONE marks a level without a chosen spell.
    /// </summary>
    [SerializeField]
    public SPELL_TYPE[] spells = new SPELL_TYPE[]{SPELL_TYPE.NONE, SPELL_TYPE.NONE, SPELL_TYPE.NONE, SPELL_TYPE.NONE};

    /// <summary>
    /// spellLevel is 1-based here and in the two getters below.
    /// </summary>
    public void SetSpellTypeByLevel(int spellLevel, SPELL_TYPE type)
    {
        spells[spellLevel - 1] = type;
    }

    public SPELL_TYPE GetSpellTypeByLevel(int spellLevel)
    {
        return spells[spellLevel - 1];
    }

    public bool HasSpellOfLevel(int spellLevel)
    {
        return spells[spellLevel - 1] != SPELL_TYPE.NONE;
    }

    #endregion

    #region Game Functions
    
    /// <summary>
    /// Wild cards may appear on the table after stage 1, or in stage 1 once its table index passes
    /// 1.
    /// </summary>
    public bool WildCardsOnTableAllowed
    {
        get
        {
            return LastStageIndex > 1 || GetStageResult(1).LastTableIndex > 1;
        }
    }

    #endregion

    #region New Player

    /// <summary>
    /// Clears name, gold, dragon state, stage progress, artifacts and tutorials; mana,
    /// CurrentStageIndex, spells, combo and wild-card ranks keep their values.
    /// </summary>
    public void MakeNewPlayer(string name)
    {
        Name = name;

        Gold = 0;

        // Exp is set while DragonLvl still holds its old value, but the clamp keeps 0 at 0 for any
        // cap of 0 or more.
        Exp = 0;
        DragonLvl = 0;
        DragonHatched = false;

        LastStageIndex = 1;

        artifacts = 0;

        tutorials = 0;

        // Thresholds are read after the resets above; int.Parse throws if a stored value is not a
        // whole number.
        LoadExpLvls();
        CreateLevelResults();
    }

    private void LoadExpLvls()
    {
        lvl2Exp = int.Parse(DataProvider.Misc.GetValue("lvl2"));
        lvl3Exp = int.Parse(DataProvider.Misc.GetValue("lvl3"));
        lvl4Exp = int.Parse(DataProvider.Misc.GetValue("lvl4"));
    }

    /// <summary>
    /// Replaces all 20 results with new ones reset to an unfinished stage at table index 1.
    /// </summary>
    private void CreateLevelResults()
    {
        for (int i = 0; i < stageResults.Length; i++)
        {
            stageResults[i] = new StageResult();
            stageResults[i].Reset();
        }
    }

    #endregion
}
