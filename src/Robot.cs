/*
 * Singleton that wires the robot parts on its GameObject. Start hands the RobotHand and RobotEye
 * components to RobotHead, and ActivateRobot starts the head's play coroutine on this
 * MonoBehaviour.
 */
using UnityEngine;

public class Robot : MonoBehaviour {

    private static Robot instance;

    private RobotHead head;
    private RobotHand hand;
    private RobotEye eye;

    #region Singleton functions

    public static Robot Instance
    {
        get
        {
            return instance;
        }
    }

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Debug.LogWarning("Only one instance of Robot is acceptable!");
        }
    }

    void OnDestroy()
    {
        instance = null;
    }

    #endregion

    // Use this for initialization
    void Start()
    {
        head = GetComponent<RobotHead>();
        hand = GetComponent<RobotHand>();
        eye = GetComponent<RobotEye>();

        // ActivateRobot must come after Start, since the head gets its hand and eye only here.
        head.Hand = hand;
        head.Eye = eye;
    }

    public void ActivateRobot()
    {
        Debug.Log("Activating robot...");

        StartCoroutine(head.StartPlaying());
    }

    public void ResetResults()
    {
        hand.ResetResults();
        Debug.Log("All results deleted...");
    }
}
