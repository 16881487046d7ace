/*
 * Keeps an AudioSource's volume tied to the stored music volume, following
 * GameRecordUtil.MusicEvent while enabled.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour {
	public static MusicManager self;
	public bool isBackgroundMusic;
	void Awake () {
		if (isBackgroundMusic) {
			// Only an instance flagged as background music is exposed through self.
			self= this;
			musicManager.stopBG ();
		} 

	}
	void OnEnable()
	{
		GameRecordUtil.MusicEvent += OnMusicChange;
		GetComponent<AudioSource> ().volume = GameRecordUtil.MusicVolumn;
		if (GetComponent<AudioSource> ().clip != null) {
			GetComponent<AudioSource> ().Play ();
		}
	}

	void OnMusicChange(float volume)
	{
		GetComponent<AudioSource> ().volume = volume;
	}
	void OnDisable()
	{
		// Unsubscribing keeps a disabled instance from receiving later volume changes.
		GameRecordUtil.MusicEvent -= OnMusicChange;
	}


}
