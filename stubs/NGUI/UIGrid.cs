// Stand-in for NGUI's UIGrid: Reposition lays the children out in one row, 200 units apart.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public void Reposition()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            child.localPosition = new Vector3(200f * i, 0f, child.localPosition.z);
        }
    }
}
