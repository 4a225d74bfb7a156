// Part of the stand-in for the NGUI library: lays its active children out in one column.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public float cellHeight = 200f;
    /// <summary>
    /// Set to lay the children out again on the next Update.
    /// </summary>
    public bool repositionNow;

    void Update()
    {
        if (!repositionNow)
            return;
        repositionNow = false;

        // Hidden children take no cell, so the shown ones close up.
        int index = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            if (!child.gameObject.activeSelf)
                continue;

            child.localPosition = new Vector3(0f, -cellHeight * index, child.localPosition.z);
            index++;
        }
    }
}
