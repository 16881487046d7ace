/*
 * Reveals a string on a UILabel one character at a time. Each character appears after interval
 * seconds, and isShowEnd turns true once the whole string is shown.
 */
using UnityEngine;

public class ShowText : MonoBehaviour {
	string text;
	public UILabel label;
	private int index;

	private float mInterval;

	public bool isShowEnd = true;

	public float interval = .1f;

	// Use this for initialization
	void Start () {
	}

	void OnEnable(){
		// Enabling halts any reveal in progress until StartShow is called again.
		isShowEnd = true;
	}

	// Update is called once per frame
	void Update () {
		mInterval -= Time.deltaTime;
		if(mInterval < 0 && text != null && !isShowEnd){
			if (index < text.Length){
				// The index is incremented before use, so "abc" shows "a", "ab", then "abc". The
				// tick after that sets isShowEnd.
				label.text = text.Substring(0,++index);
			}else{
				isShowEnd = true;
			}
			mInterval = interval;
		}

	}

	public void StartShow(string data){
		text = data;
		index = 0;
		isShowEnd = false;
	}


}
