/*
 * Base for triggers that launch the assigned script action when a subclass calls TriggerAction.
 */
using UnityEngine;

public class Abstract_SAS_Trigger : MonoBehaviour
{
    #region public properties

    public Abstract_SAS_ScriptAction action;

    #endregion

    #region methods

    protected void TriggerAction()
    {
        action.Launch();
    }

    #endregion
}
