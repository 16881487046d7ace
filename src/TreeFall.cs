/*
 * Zeros the rigidbody's centre of mass on enable, and plays its sound on touching a collider that
 * has no rigidbody or a kinematic one.
 */
using UnityEngine;

public class TreeFall : MonoBehaviour 
{
	public AudioClip sound;
	
	void OnEnable()
	{
		GetComponent<Rigidbody>().centerOfMass = Vector3.zero;
	}

	void OnTriggerEnter(Collider col)
	{
		if(col.GetComponent<Rigidbody>() == null || col.GetComponent<Rigidbody>().isKinematic)
		{
			GameTools.PlayEff(GetComponent<AudioSource>(),sound);
		}
	}
}
