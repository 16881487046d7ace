/*
 * Keeps child record data and finds one entry by uid, depth and index.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 布局记录：保存子物体的记录数据，按场景ID、深度和序号取回
/// </summary>
public class DoRecord : MonoBehaviour
{
    public List<RecordData> otherChildDataList = new List<RecordData>();

    public RecordData GetChildRecordData(int prefabUid, int depth, int index)
    {
        // Searches from the end, so the last matching entry added wins; returns null when none
        // match.
        for (int i = otherChildDataList.Count - 1; i >= 0; i--)
        {
            RecordData data = otherChildDataList[i];
            if (data.prefabUid == prefabUid && data.mDepth == depth && data.mWidth == index)
            {
                return data;
            }
        }
        return null;
    }
}
