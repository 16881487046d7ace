/*
 * Plays UI and boss audio through two AudioSources on this object: the first is looping background
 * music and the second plays one-shot effects. The boss warning stops the MusicManager singleton's
 * source, plays the warning effect and switches to boss music three seconds later.
 */
using UnityEngine;



public class musicManager : MonoBehaviour {

	public static musicManager self;
	public AudioClip[] 	RolesChose;
	public AudioClip	Btnclick;
	public AudioClip bossWarning;
	public AudioClip	bossBG;

	private AudioSource BG;
	private AudioSource EFF;
	public void Awake()
	{
		self = this;
		AudioSource[] tmpAS = GetComponents<AudioSource>();
		// BG and EFF are assigned only when the object has at least two AudioSources.
		if(tmpAS.Length >= 2)
		{
			BG = tmpAS[0];
			BG.loop = true;
			EFF = tmpAS[1];
			EFF.loop = false;
		}
	}

    void play(AudioSource _audio, AudioClip _clip)
	{
		if(GameRecordUtil.MusicVolumn <= 0)
		{
			return;
		}
        // A restart is skipped only when the same clip is already playing.
        if (_clip == _audio.clip && _audio.isPlaying)
        {
			return;
		}
		_audio.clip = _clip;
		_audio.Play();
	}

	public void onClickBtn()
	{
		if(GameRecordUtil.MusicVolumn <= 0)
		{
			return;
		}
		EFF.PlayOneShot(Btnclick);
	}
	public void onChoseRole()
	{
		if(GameRecordUtil.MusicVolumn <= 0)
		{
			return;
		}
		// RoleID is 1-based, so role 1 plays RolesChose[0].
		play(EFF, RolesChose[GameRecordUtil.GetInt(RecordID.RoleID)-1]);
	}

	public void OnBossWarnig()
	{
		if(MusicManager.self)
		{
			MusicManager.self.gameObject.GetComponent<AudioSource>().Stop();
		}
		if(GameRecordUtil.MusicVolumn > 0)
		{
			EFF.PlayOneShot(bossWarning);
		}
		// Invoke counts scaled time and calls OnPlayBossBG by name after 3 seconds.
		Invoke("OnPlayBossBG", 3);
	}

	public void onPlayBG_RoleSelect()
	{
		if(MusicManager.self)
		{
			MusicManager.self.gameObject.GetComponent<AudioSource>().Stop();
		}
	}

	/*******boss============*/
	public void OnPlayBossBG()
	{
		play(BG, bossBG);
	}

	public void OnStopBossBG()
	{
		if(BG.GetComponent<AudioSource>() )
		{
			BG.GetComponent<AudioSource>().Stop();
		}
		if(MusicManager.self)
		{
			MusicManager.self.gameObject.GetComponent<AudioSource>().Play();
		}
	}

    public static void stopBG()
    {
        if (self)
        {
            self.BG.Stop();
        }
    }
}
