/*
 * Stores its pose when a resurrect point registers it. On that point's reset it restores the pose
 * and puts any rigidbody to sleep.
 */
using UnityEngine;

public class ResetObject : MonoBehaviour 
{
	private Vector3 position;
	private Quaternion rotation;

	/* interface */ void InitReset(ResurrectPoint rp)
	{
		position = transform.position;
		rotation = transform.rotation;
		rp.resetAction += ResetState;
	}

	public void ResetState()
	{
		transform.position = position;
		transform.rotation = rotation;

		if(GetComponent<Rigidbody>())
		{
			GetComponent<Rigidbody>().Sleep();
		}
	}
}
