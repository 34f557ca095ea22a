/*
 * Moves the object every frame to the mouse position converted to world space by mouseCamera, plus
 * offset.
 */
using UnityEngine;

public class FollowMouse : MonoBehaviour
{
    #region public properties

    public Camera mouseCamera;
    public Vector3 offset = Vector3.zero;

    #endregion

    #region private properties

    private Transform myTr;

    #endregion

    #region interface methods

    void Start()
    {
        myTr = this.transform;
    }

    void Update()
    {
        // Input.mousePosition has a z of 0, which ScreenToWorldPoint reads as zero distance from
        // the camera, so any depth comes from offset.
        myTr.position = mouseCamera.ScreenToWorldPoint(Input.mousePosition) + offset;
    }

    #endregion
}
