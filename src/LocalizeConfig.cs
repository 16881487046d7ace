/*
 * Holds English and Chinese text per entry and reloads Localization whenever inspector values
 * change.
 */
using UnityEngine;
using System;

public class LocalizeConfig : MonoBehaviour {
	public LocalString[] localizations;
	public string[] Get( int index )
	{
		// Slot 0 holds English and slot 1 Chinese.
		string[] texts = new string[2];
		texts[0] = localizations[index].english;
		texts[1] = localizations[index].chinese;
		return texts;
	}

	void OnValidate()
	{
		Localization.Reload();
	}

}
[Serializable]
public class LocalString
{
	public string key;
	public string english;
	public string chinese;
}
