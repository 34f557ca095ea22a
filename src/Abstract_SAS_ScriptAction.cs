/*
 * Base for script actions that other components launch and stop, each stage announced through the
 * OnLaunched, OnStopped and OnDone events. Start and Launch both go through TryInit, so OnInit
 * runs once even when Launch comes before Start. Subclasses implement OnLaunch and call Done when
 * their work ends, which may be later than Launch because Done only raises the event.
 */
using System;
using UnityEngine;

public abstract class Abstract_SAS_ScriptAction : MonoBehaviour, I_SAS_ScriptAction
{
    #region events

    public event Action<I_SAS_ScriptAction> OnDone;
    public event Action<I_SAS_ScriptAction> OnLaunched;
    public event Action<I_SAS_ScriptAction> OnStopped;

    #endregion

    #region private properties

    private bool initialized = false;

    #endregion

    #region interface methods

    void Start()
    {
        TryInit();
    }

    #endregion

    #region methods

    void TryInit()
    {
        if (!initialized)
        {
            OnInit();
            initialized = true;
        }
    }

    public void Launch()
    {
        TryInit();

        OnLaunch();
        // OnLaunched is raised after OnLaunch returns, so a subclass that calls Done inside
        // OnLaunch raises OnDone before OnLaunched.
        TriggerLaunched();
    }

    public void Stop()
    {
        OnStop();
        TriggerStopped();
    }

    protected void Done()
    {
        TriggerDone();
    }

    protected abstract void OnLaunch();
    protected virtual void OnInit() { }
    protected virtual void OnStop() { }

    void TriggerDone()
    {
        // Each trigger checks for subscribers first, so raising an event that nobody listens to
        // does nothing.
        if (OnDone != null)
        {
            OnDone(this);
        }
    }

    void TriggerLaunched()
    {
        if (OnLaunched != null)
        {
            OnLaunched(this);
        }
    }

    void TriggerStopped()
    {
        if (OnStopped != null)
        {
            OnStopped(this);
        }
    }

    #endregion
}
