/*
 * When something sends OnGrounded, the stone waits delay seconds and plays its animation to the
 * end. It then plays the sound through its parent's AudioSource, spawns fxPrefab and hides itself.
 * A resurrect point's reset shows it again and re-arms the trigger.
 */
using UnityEngine;
using System.Collections;

public class FloatStone : MonoBehaviour 
{
	public GameObject fxPrefab;
	public float delay;
	public AudioClip sound;
	
	private bool isTrigger;

	void OnGrounded()
	{
		// The flag lets only the first grounding start the fall sequence; later calls are ignored
		// until ResetState clears it.
		if(isTrigger) 
		{
			return;
		}
		isTrigger = true;
		StartCoroutine(OnPlay());
	}

	IEnumerator OnPlay()
	{
		yield return new WaitForSeconds(delay);
		GetComponent<Animation>().Play();
		yield return 1;
		//等待动画播放完
		while (GetComponent<Animation>().isPlaying)
		{
			yield return 1;
		}
		//删除模型
		GameTools.PlayEff(transform.parent.gameObject.GetComponent<AudioSource>(),sound);
		Instantiate(fxPrefab, transform.position, Quaternion.identity);
		gameObject.SetActive(false);
	}
	
	/* interface */ void InitReset(ResurrectPoint rp)
	{
		rp.resetAction += ResetState;
	}
	
	/* interface */ void ResetState()
	{
		gameObject.SetActive(true);
		isTrigger = false;
	}
}
