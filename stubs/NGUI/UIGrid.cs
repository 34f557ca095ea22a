// Stand-in for NGUI's UIGrid: Reposition lays the children out in one row of cellWidth cells.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200f;

    public void Reposition()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            child.localPosition = new Vector3(cellWidth * i, 0f, child.localPosition.z);
        }
    }
}
