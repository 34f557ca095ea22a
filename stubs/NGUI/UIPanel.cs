// Stand-in for NGUI's UIPanel: the root that groups widgets; the scripts only switch its object on and off.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
}
