/*
 * The first trigger entry enables the water tween and plays it forward, and later entries do
 * nothing. A resurrect reset disables the tween and snaps its object back to from.
 */
using UnityEngine;
using ZPStudio;

//踩中开关后水部件开始下降
public class WaterPoolTrigger : MonoBehaviour 
{
	public TweenPosition tweenPosition;
	private bool isActive;

	void OnTriggerEnter()
	{
		if(!isActive)
		{
			isActive = true;
			tweenPosition.enabled = true;
			tweenPosition.PlayForward();
		}
	}
	
	/* interface */ void InitReset(ResurrectPoint rp)
	{
		rp.resetAction += ResetState;
	}
	
	/* interface */ void ResetState()
	{
		isActive = false;
		tweenPosition.enabled = false;
		tweenPosition.ResetToBeginning();
		tweenPosition.gameObject.transform.localPosition = tweenPosition.from;
	}
}
