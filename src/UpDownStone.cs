/*
 * Plays one sound per tween cycle. The stone is armed when it comes within 3 units of the tween's
 * to position, and the sound fires when it returns within 3 units of from.
 */
using UnityEngine;

public class UpDownStone : MonoBehaviour 
{
	public AudioClip sound;
	TweenPosition tweenPosition;
	private bool doFall;

	void Awake()
	{
		tweenPosition = GetComponent<TweenPosition>();
	}

	void Update()
	{
		if(doFall && Vector3.Distance(transform.localPosition,tweenPosition.from) < 3f)
		{
			GameTools.Play(GetComponent<AudioSource>(),sound);
			doFall = false;
		}
		else if(Vector3.Distance(transform.localPosition,tweenPosition.to) < 3f)
		{
			doFall = true;
		}
	}
}
