using System;

/// <summary>
/// A scripted action that triggers launch and that reports when it is launched, stopped and done.
/// </summary>
public interface I_SAS_ScriptAction
{
    event Action<I_SAS_ScriptAction> OnDone;
    event Action<I_SAS_ScriptAction> OnLaunched;
    event Action<I_SAS_ScriptAction> OnStopped;

    void Launch();
    void Stop();
}
