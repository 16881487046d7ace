/*
 * Spawns tip popups. Each showAlertTip call clones the AlertTip template, sets its text and places
 * it under AlertTipPanel at the template's position, scaled 1.5 times.
 */
using UnityEngine;


public class UITipsShow : MonoBehaviour {
	public static UITipsShow self;
	public GameObject AlertTipPanel;
	public GameObject AlertTip;
	void Awake() {
		self = this;
	}
	
	public void showAlertTip(string tip)
	{
		GameObject curTip = Instantiate(AlertTip);
		curTip.SetActive (true);
		curTip.GetComponent<AlertItem> ().showTip (tip);
		curTip.transform.parent = AlertTipPanel.transform;
		curTip.transform.localPosition = AlertTip.transform.localPosition;
		curTip.transform.localScale = Vector3.one * 1.5f;
	}
}
