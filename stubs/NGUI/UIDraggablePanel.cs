// Stand-in for NGUI's UIDraggablePanel: a scrollable panel; the scripts only look it up.
using UnityEngine;

public class UIDraggablePanel : MonoBehaviour
{
}
