/*
 * Tracks the hammer, shield and sword count gathered during a level, and posts a notification
 * whenever one of them actually changes. While enabled, it registers for LevelStarted, CardTaken
 * and UndoCardTaken. Its private methods of the same names clear everything, snapshot the state
 * onto stacks, or pop it back, so each taken card can be undone in order.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Inventory : MonoBehaviour
{
    private static Inventory instance;

    public int swordsNeeded = 3;

	public Inventory()
	{
	}

    public static Inventory Instance
    {
        get
        {
            return instance;
        }
    }
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Debug.LogWarning("Only one instance of Inventory is acceptable!");
        }
    }

    private void OnDestroy()
    {
        instance = null;
    }

    private bool haveHammer;

    public bool HaveHammer
    {
        get { return haveHammer; }
        set
        {
            // A notification is posted only on a real change, so resetting an already-empty
            // inventory posts nothing.
            if (haveHammer != value)
            {
                haveHammer = value;
                NotificationCenter.DefaultCenter.PostNotification(gameObject, "InventoryHammerChanged");
            }
        }
    }

    private bool haveShield;

    public bool HaveShield
    {
        get { return haveShield; }
        set
        {
            if (haveShield != value)
            {
                haveShield = value;
                NotificationCenter.DefaultCenter.PostNotification(gameObject, "InventoryShieldChanged");
            }
        }
    }

    private int swords;

    public int Swords
    {
        get { return swords; }
        set
        {
            if (swords != value)
            {
                swords = value;
                NotificationCenter.DefaultCenter.PostNotification(gameObject, "InventorySwordsChanged");
            }
        }
    }

    public bool HaveAllSwords
    {
        get
        {
            // With swordsNeeded at 3, three or more swords count as all of them. Because the field
            // is public, each instance can set its own target.
            return Swords >= swordsNeeded;
        }
    }

    private void OnEnable()
    {
        NotificationCenter.DefaultCenter.AddObserver(gameObject, "LevelStarted");
        NotificationCenter.DefaultCenter.AddObserver(gameObject, "CardTaken");
        NotificationCenter.DefaultCenter.AddObserver(gameObject, "UndoCardTaken");
    }

    private void OnDisable()
    {
        NotificationCenter.DefaultCenter.RemoveObserver(gameObject, "LevelStarted");
        NotificationCenter.DefaultCenter.RemoveObserver(gameObject, "CardTaken");
        NotificationCenter.DefaultCenter.RemoveObserver(gameObject, "UndoCardTaken");
    }

    private void LevelStarted()
    {
        Reset();
    }

    private void Reset()
    {
        HaveHammer = false;
        Swords = 0;
        HaveShield = false;

        // The snapshots are zeroed too, so the first CardTaken of a level pushes a clean state.
        oldHaveHammer = false;
        oldSwords = 0;
        oldHaveShield = false;

        hammerStack.Clear();
        swordsStack.Clear();
        shieldStack.Clear();
    }

    #region save status

    private Stack<bool> hammerStack = new Stack<bool>();
    private Stack<int> swordsStack = new Stack<int>();
    private Stack<bool> shieldStack = new Stack<bool>();

    /// <summary>
    /// These hold the state as of the last CardTaken or undo, which is what the next CardTaken
    /// pushes.
    /// </summary>
    private bool oldHaveHammer;
    private int oldSwords;
    private bool oldHaveShield;

    /// <summary>
    /// The earlier snapshot is pushed before the current values are captured. If Swords goes to 1
    /// and then to 2 across two calls, the stack holds 0 and 1, and one undo sets Swords back to 1.
    /// </summary>
    private void CardTaken()
    {
        hammerStack.Push(oldHaveHammer);
        swordsStack.Push(oldSwords);
        shieldStack.Push(oldHaveShield);

        oldHaveHammer = HaveHammer;
        oldSwords = Swords;
        oldHaveShield = HaveShield;
    }

    /// <summary>
    /// Stack.Pop throws on an empty stack, so undos must not outnumber CardTaken calls since the
    /// last reset.
    /// </summary>
    private void UndoCardTaken()
    {
        HaveHammer = hammerStack.Pop();
        Swords = swordsStack.Pop();
        HaveShield = shieldStack.Pop();

        // Resyncing the snapshots makes the next CardTaken push the restored state, not the one
        // that was undone.
        oldHaveHammer = HaveHammer;
        oldSwords = Swords;
        oldHaveShield = HaveShield;
    }

    #endregion
}
