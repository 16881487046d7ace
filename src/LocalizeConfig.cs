using UnityEngine;
using System;

public class LocalizeConfig : MonoBehaviour {
	public LocalString[] localizations;
	public string[] Get( int index )
	{
		string[] a = new string[2];
		a[0] = localizations[index].english;
		a[1] = localizations[index].chinese;
		return a;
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
