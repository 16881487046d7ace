/*
 * Captures a transform hierarchy's pose, lightmap data and parent into RecordData, then restores
 * it. Serialization walks children depth-first, numbering each with the static sDepth counter and
 * pushing child records into a DoRecord list instead of childData. Deserialization walks the same
 * order with dDepth and asks DoRecord for each child's record by uid, depth and sibling index.
 * RecordInfo resets the counter to -1 before each pass, so the root gets -1 and children 0, 1, 2.
 * Both counters are shared statics, so one pass must finish before another starts.
 */
using UnityEngine;

public class RecordInfo:MonoBehaviour {
	public int prefabId;
	[HideInInspector]
	public bool isInViewRect=false;
	public RecordData Serialized(int prefabUid=-1){
		// Resetting makes the root record depth -1 and its first child 0.
		RecordUtil.sDepth = -1;
		return RecordUtil.Serialized(transform,prefabId, prefabUid);

	}
	public void Deserialize(RecordData info){
		// Reset so the first restored child looks up depth 0, matching serialization.
		RecordUtil.dDepth = -1;
		RecordUtil.Deserialize(transform,info);
	}
}
[System.Serializable]
public class LightmapData {
	public Vector4 lightmapTilingOffset;
	public int lightmapIndex;

}


[System.Serializable]
public class RecordData {
	/// <summary>
	/// 奇才书本ID
	/// </summary>
	public int prefabId;
	/// <summary>
	/// 场景的ID
	/// </summary>
	public int prefabUid=-1;
	/// <summary>
	/// 位置
	/// </summary>
	public Vector3 position;
	/// <summary>
	/// 缩放值
	/// </summary>
	public Vector3 localScale;
	/// <summary>
	/// 旋转值
	/// </summary>
	public Quaternion rotation;
	/// <summary>
	/// 光照贴图
	/// </summary>
	public LightmapData lightmap;
	/// <summary>
	/// 子物体数据
	/// </summary>
	[System.NonSerialized]
	public RecordData[] childData;
	/// <summary>
	/// 深度：子物体按遍历顺序的编号，同一记录内各不相同
	/// </summary>
	public int mDepth=-1;
	/// <summary>
	/// 宽度
	/// </summary>
	public int mWidth=-1;
	/// <summary>
	/// 是否处于可激活状态
	/// </summary>
	public bool isActive;
	/// <summary>
	/// 父物体
	/// </summary>
	public Transform mParent;
}
public class RecordUtil {
	//序列化记录值
	public static int sDepth = -1;
	//反序列化记录值
	public static int dDepth = -1;

	/// <summary>
	/// 将游戏对象内容序列化成记录数据
	/// </summary>
	/// <param name="trans">当前游戏对象</param>
	/// <param name="prefabId">奇才书的ID</param>
	/// <returns>序列化后的记录数据</returns>

	public static RecordData Serialized(Transform trans,int prefabId, int prefabUid=-1) {
		RecordData info = new RecordData ();
		info.prefabId = prefabId;
		info.position = trans.position;
		info.rotation = trans.rotation;
		info.localScale = trans.localScale;
		info.prefabUid = prefabUid;
		info.mDepth = sDepth;
		// Only the root stores its parent, so Deserialize reparents just the root.
		if (sDepth == -1) {
			info.mParent = trans.parent;
		}
		if (trans.gameObject.GetComponent<Renderer>() != null) {
			info.lightmap = new LightmapData ();
			info.lightmap.lightmapIndex = trans.gameObject.GetComponent<Renderer> ().lightmapIndex;
			info.lightmap.lightmapTilingOffset = trans.gameObject.GetComponent<Renderer> ().lightmapScaleOffset;
		}
		if (trans.childCount > 0) {
			DoRecord doRecord = GameObject.FindObjectOfType<DoRecord> ();
			if (doRecord != null) {
				for (int i = 0; i < trans.childCount; i++) {
					// Incremented before recursing, giving preorder numbers: with root children A
					// (holding A1) and B, A gets 0, A1 gets 1, B gets 2.
					sDepth++;
					RecordData data = Serialized (trans.GetChild (i), prefabId, prefabUid);
					// The sibling index, used with depth to find this record when restoring.
					data.mWidth = i;
					// Without a DoRecord in the scene, no child records are kept.
					doRecord.otherChildDataList.Add (data);
				}
			} 
		} else {
			info.childData = null;
		}
		return info;
	}

	//将记录数据反序列化到游戏对象
	public static void Deserialize(Transform trans,RecordData info) {
		trans.position = info.position;
		trans.rotation = info.rotation;
		trans.localScale = info.localScale;
		if (info.mParent != null) {
			trans.parent = info.mParent;
		}
		if (trans.gameObject.GetComponent<Renderer> () != null) {
			trans.gameObject.GetComponent<Renderer> ().lightmapIndex = info.lightmap.lightmapIndex;
			trans.gameObject.GetComponent<Renderer> ().lightmapScaleOffset = info.lightmap.lightmapTilingOffset;
		}
		DoRecord doRecord = GameObject.FindObjectOfType<DoRecord> ();
		//当为发布第一个奇才书的时候doRecord会为空其实这里面的内容是不需要再调用children的，
		//因为已经调用了上面的Serialized的方法了，可以解显得有重复，冗余
		//当备注此块代码是，从其他书返回游第一张书变会出现问题，第一张书，不显示
		if (doRecord != null) {
			for (int i = 0; i < trans.childCount; i++) {
				// Advances in the same preorder as serialization, so each child asks for the depth
				// it was saved with.
				dDepth++;
				RecordData data = doRecord.GetChildRecordData (info.prefabUid, dDepth, i);
				if (data != null) {
					Deserialize (trans.GetChild (i), data);
				} else {
					// With no matching record the number is handed back, so the next child reuses
					// it.
					dDepth--;
				}
			}
		}
	}
}
