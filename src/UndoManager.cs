/*
 * Scene singleton that keeps a stack of executed commands so the most recent one can be undone,
 * with a cap on how many undos may be used. Changes to the stack, the cap and the used count are
 * broadcast as notifications. Reset clears both the history and the used count; ClearUndoHistory
 * keeps the count.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UndoManager : MonoBehaviour {

    private static UndoManager instance;

    private Stack<ICommand> commands = new Stack<ICommand>();
    private int maxUses;
    private int usedCount;

    public static UndoManager Instance {
        get {
            return instance;
        }
    }

    private void Awake () {
        if (instance == null) {
            instance = this;
        } else {
            Debug.LogWarning("Only one instance of UndoManager is acceptable!");
        }
    }

    private void OnDestroy () {
        instance = null;
    }

    public int MaxUses {
        get {
            return maxUses;
        }
        set {
            int previous = maxUses;
            maxUses = value;
            // Notifies only on a real change, so setting the same value posts nothing.
            if (previous != maxUses) {
                NotificationCenter.DefaultCenter.PostNotification(gameObject, "UndoManager_MaxUsesChanged");
            }
        }
    }

    private int UsedCount {
        get {
            return usedCount;
        }
        set {
            int previous = usedCount;
            usedCount = value;
            if (previous != usedCount) {
                NotificationCenter.DefaultCenter.PostNotification(gameObject, "UndoManager_UsedCountChanged");
            }
        }
    }

    public bool UndoAvailable {
        get {
            // Example: with MaxUses 3 and UsedCount 3, undo is unavailable even when commands are
            // stacked.
            return  UsedCount < MaxUses && commands.Count > 0;
        }
    }

    public int Count {
        get {
            return commands.Count;
        }
    }

    public void Reset () {
        ClearUndoHistory();
        UsedCount = 0;
    }

    public void ClearUndoHistory () {
        commands.Clear();
        NotificationCenter.DefaultCenter.PostNotification(gameObject, "UndoManager_CommandsChanged");
    }

    public void Execute (ICommand command) {
        // The command is pushed before it executes, so it is already on the stack while it runs.
        commands.Push(command);
        command.Execute();
        NotificationCenter.DefaultCenter.PostNotification(gameObject, "UndoManager_CommandsChanged");
    }

    public void Undo () {
        // Undo runs only while BottomPanelDirector allows actions, and it takes that permission by
        // clearing ActionAllowed before anything else.
        if (BottomPanelDirector.Instance.ActionAllowed) {
            BottomPanelDirector.Instance.ActionAllowed = false;

            if (UndoAvailable) {
                ICommand command = commands.Pop();
                command.Undo();
                // Each undo counts toward the MaxUses cap; the setter posts UsedCountChanged.
                UsedCount++;
            }
        }
    }

}
