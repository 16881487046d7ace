/*
 * Static helpers that build the Android data path, play audio only when its volume setting is
 * above zero, and format log text. getItemList reads currency amounts and role levels from
 * GameRecordUtil and joins them into one comma-separated string.
 */
using UnityEngine;


public class GameTools
{
	//判断文件在哪一个目录下
	public static string getDataPath(){
		string strPath = string.Empty;
		
		//处理从安装目录加载资源
		strPath = "jar:file://" + Application.dataPath + "!/assets";	//.../data/app/bageNo.apk
		
		return strPath;
	}
    /// <summary>
    /// 音效
    /// </summary>
    /// <param name="_audio">Audio.</param>
    /// <param name="_clip">Clip.</param>
    public static void PlayEff(AudioSource _audio, AudioClip _clip)
    {
        if (GameRecordUtil.EffectVolumn > 0)
        {
            _audio.PlayOneShot(_clip);
        }
        return;
    }
    /// <param name="_audio">音效.</param>
    /// <param name="_clip">播放音乐的文件名字.</param>
    public static void Play(AudioSource _audio, AudioClip _clip)
    {
        if (GameRecordUtil.MusicVolumn <= 0 || null == _clip)
        {
            return;
        }
        // Because the clip is swapped only when it differs and Play is called only when stopped,
        // calling this again with the same clip keeps the track running instead of restarting it.
        if (_audio.clip != _clip)
        {
            _audio.clip = _clip;
        }
        //让音乐播放
        if (!_audio.isPlaying)
        {
            _audio.Play();
        }
    }
    //拼接字符串
    public static string LOGFORMAT(string strKey, object strValue, bool isEnd = false)
    {
        // Produces a quoted key/value pair. For example, key a and value 5 give "a":"5". A
        // trailing comma is added unless isEnd is true, and strValue must not be null.
        return isEnd ? "\"" + strKey + "\":\"" + strValue.ToString() + "\"" : "\"" + strKey + "\":\"" + strValue.ToString() + "\",";
    }
    /// <summary>
    /// 收集所有的体力生命等，或者角色等级数据
    /// </summary>
    /// <returns></returns>
    public static string getItemList()
    {
        string tempString = string.Empty;
        int count = (int)UICurrencyType.MAX_CNT;
        for (int i = 1; i < count; i++)
        {
            UICurrencyType curType = (UICurrencyType)i;
            int curValue = GameRecordUtil.GetCurrency(curType);
            string itemKey = string.Empty;
            // The three hero types report a role level instead of a currency amount. For example,
            // if HeroXD is value 5 and role 1 is at level 3, its entry is 5_3. Other types appear
            // only when their amount is above zero.
            if (curType == UICurrencyType.HeroXD)
            {
                itemKey = (i).ToString() + "_" + GameRecordUtil.GetRoleLevel(1);
            }
            else if (curType == UICurrencyType.HeroXE)
            {
                itemKey = (i).ToString() + "_" + GameRecordUtil.GetRoleLevel(3);
            }
            else if (curType == UICurrencyType.HeroGTQ)
            {
                itemKey = (i).ToString() + "_" + GameRecordUtil.GetRoleLevel(2);
            }
            else if (curValue > 0)
            {
                itemKey = (i).ToString() + "_" + curValue.ToString();
            }
            if (string.Empty != itemKey)
            {
                tempString += string.Empty == tempString ? itemKey : "," + itemKey;
            }
        }
        return tempString;
    }
}
