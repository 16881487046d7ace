/*
 * Draws the player's tongue as a line from a mouth point. The line grows over extendDuration,
 * holds at full length for stayDuration, then shrinks over narrowDuration, after which it hides
 * and returns the player to normal. Targets register in a shared static list. Each frame, a listed
 * item that is ahead of and not above the tongue, and within reach, shortens the timeline, and is
 * then either pulled in or sent OnExplode. Nothing happens in Update until Init starts an attack.
 */
using UnityEngine;
using System.Collections.Generic;

public class AdsorbentAttack : MonoBehaviour {
	/// <summary>
	/// Shared by every instance; a caught monster is taken out so later attacks skip it.
	/// </summary>
	private static List<AdsorbedItem> adsorbedItemList = new List<AdsorbedItem>();
	bool isTrigerAttact = false;
	private AdsorbentData mData;
	private AdsorbentState mState;

	public float extendDuration;//伸长时间
	public float stayDuration;//停留时间
	public float narrowDuration;//收拢时间
	public float attackDistance;
	private Vector3 prePos;
	private bool isTrigger = false;
	private float mAttactDistance;
	private float timer = 0f;//时间线
	private float delayTime = 0f;//延迟时间

	private float direction = 0;

	private LineRenderer mLineRender;

	private RaycastHit rayHit;

	public static bool IsCheck;

	public void Awake(){
		mLineRender = gameObject.GetComponent<LineRenderer>();
		// Collapsing point 1 onto the origin gives a zero-length line until Update sets its
		// length.
		mLineRender.SetPosition(1, Vector3.zero);
	}

	public void Init(){
		// A zero facing leaves the attack off; otherwise it becomes -1 or 1. The data is reused,
		// so inspector values undo lengths shortened by an earlier catch.
		direction = PlayerControl.self.Direction;
		if (direction == 0) {
			return;
		}
		direction = direction < 0 ? -1 : 1;
		timer = 0f;
		isTrigerAttact = true;
		isTrigger = false;
		if (mData != null){
			mData.extendDuration = extendDuration;
			mData.attackDistance = attackDistance;
			mData.narrowDuration = narrowDuration;
			mData.stayDuration = stayDuration;
		}else{
			mData = new AdsorbentData(
				PlayerControl.self, 
				extendDuration, 
				narrowDuration, 
				stayDuration, 
				attackDistance, 
				PlayerControl.self.adsorbedDes);
		}
		transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, mData.desPointTrans.localPosition.z + 0.5f);
		transform.localPosition = mData.desPointTrans.localPosition;
		transform.parent = null;
		transform.rotation = Quaternion.Euler(Vector3.zero);
		gameObject.SetActive(true);
	}

	public void Update(){
		if (isTrigerAttact == false) {
			return;
		}
		timer += Time.deltaTime;
		// Example with extend 0.2, stay 0.1, narrow 0.3 and distance 4: at timer 0.1 the length is
		// 2, from 0.2 to 0.3 it is 4, then it drops by 4/0.3 per second until 0.6.
		if (timer < mData.extendDuration) {
			mState = AdsorbentState.Extend;
			mAttactDistance = (mData.attackDistance * timer)/mData.extendDuration;
		} else if (timer < (mData.extendDuration + mData.stayDuration)) {
			mState = AdsorbentState.Stay;
			mAttactDistance = mData.attackDistance;
		} else if (timer < (mData.extendDuration + mData.narrowDuration + mData.stayDuration)) {
			mState = AdsorbentState.Narrow;
			// This subtracts per frame instead of recomputing from timer, so it starts from
			// whatever length the earlier phase left.
			mAttactDistance -= mData.attackDistance * Time.deltaTime /mData.narrowDuration;
		} else {
			// Once all phases pass, the tongue attack flag clears and Update idles until the next
			// Init.
			mState = AdsorbentState.None;
			transform.localScale = Vector3.one;
			gameObject.SetActive(false);
			mData.pCtrl.BackToNormalAni();
			mData.pCtrl.isTongueAttack = false;
			isTrigerAttact = false;
			return;
		}
		UpdataModel(mAttactDistance);
		CheckHookedItem(mAttactDistance);
	}

	void UpdataModel(float pLenth){
		transform.position = mData.desPointTrans.position;
		// The length is signed by direction, so the line runs left or right of the mouth point.
		mLineRender.SetPosition(1, new Vector3(pLenth * direction, 0f, 0f));
	}

	void CheckHookedItem(float pLenth){
		// After a catch, later frames of this attack check nothing; Init clears the flag.
		if (isTrigger) {
			return;
		}
		for (int i = 0; i < adsorbedItemList.Count; i++) {
			AdsorbedItem item = adsorbedItemList[i];
			// Distance ahead along the facing; for example, facing right with the origin at x 2
			// and the item at x 5 gives (2-5)*-1 = 3. A positive adsorbedOffset_X makes the item
			// reachable at a shorter length.
			float itemDistance = (transform.position.x - item.transform.position.x) * (-direction);
			float adsorbedDistance = itemDistance - item.adsorbedOffset_X;
			//X轴缩短算法
			if (itemDistance > 0 && adsorbedDistance < pLenth) {
				if (transform.position.y >= item.transform.position.y) {
					float narrowTime = 0f;
					switch (mState){
					// Extension stops now, and retraction time scales by the fraction extended;
					// for example, caught at 0.1 of 0.2 with narrow 0.3 gives 0.15. Timer equal to
					// extendDuration moves straight into Stay.
					case AdsorbentState.Extend:
						narrowTime = (timer / mData.extendDuration) * mData.narrowDuration;
						mData.extendDuration = timer;
						mData.narrowDuration = narrowTime;
						mData.attackDistance = itemDistance;
						timer = mData.extendDuration;
						delayTime = mData.stayDuration;
						break;
					case AdsorbentState.Stay:
						narrowTime = mData.narrowDuration;
						mData.attackDistance = itemDistance;
						// This is the stay time still left, clamped to zero below.
						delayTime = mData.stayDuration - (timer - mData.extendDuration);
						break;
					case AdsorbentState.Narrow:
						narrowTime = mData.extendDuration + mData.stayDuration + mData.narrowDuration - timer;
						delayTime = 0f;
						break;
					}
					if (delayTime < 0) {
						delayTime = 0;
					}
					isTrigger = true;
					// Monsters get the tongue transform, retraction time, remaining stay and
					// length, and then leave the list. Other items get OnExplode and stay listed.
					// The first catch ends the search.
					if (item.mType == AdsorbedItemType.Monster) {
						item.Adsorbed(transform, narrowTime, delayTime, mData.attackDistance);
						RemoveAdsorbedItem(item);
					}else{
						item.SendMessage("OnExplode");
					}
					break;
				}
			}
		}
	}

	public static void AddAdsorbedItem (AdsorbedItem pItem){
		adsorbedItemList.Add(pItem);
	}

	public static void RemoveAdsorbedItem (AdsorbedItem pItem){
		if (adsorbedItemList.Contains(pItem)) {
			adsorbedItemList.Remove(pItem);
		}
	}
}

public class AdsorbentData {
	public PlayerControl pCtrl;
	public float extendDuration;
	public float narrowDuration;
	public float stayDuration;
	public Transform desPointTrans;
	public float attackDistance;

	public AdsorbentData(
		PlayerControl pctrl, 
		float pExtendDuration, float pNarrowDuration, float pStayDuration, 
		float pAttackDistance, Transform pDesPointTrans){
		pCtrl = pctrl;
		extendDuration = pExtendDuration;
		attackDistance = pAttackDistance;
		narrowDuration = pNarrowDuration;
		stayDuration = pStayDuration;
		desPointTrans = pDesPointTrans;
	}
}
