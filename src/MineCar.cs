/*
 * Once activated, the cart drives from start toward end. Each frame it raycasts straight down and
 * sits one unit above the hit point. It also advances in x by speed per second and turns its up
 * axis toward the ground normal at rotateSpeed degrees per second. A reset snaps it back to start
 * and makes it inactive.
 */
using UnityEngine;

public class MineCar : MonoBehaviour 
{
	public Transform start;
	public Transform end;
	public float speed;
	public float rotateSpeed;
	public AudioClip activeSound;

	private bool isActive;

	void Awake()
	{
		ResetState();
	}

	public void Active()
	{
		if(!isActive)
		{
			isActive = true;
			GameTools.PlayEff(GetComponent<AudioSource>(),activeSound);
		}
	}
	
	void Update()
	{
		if(!isActive)
		{
			return;
		}

		Ray ray = new Ray(transform.position, Vector3.down);
		RaycastHit hit;
		// Once x reaches end the cart stops moving until reset, and it never moves in negative x.
		// If the ray hits nothing, the cart holds still for that frame.
		if(transform.position.x < end.position.x)//矿车不能后退
		{
			if (Physics.Raycast(ray, out hit, float.MaxValue)) 
			{
				float offsetY = hit.point.y + 1;
				transform.position = new Vector3(transform.position.x + speed * Time.deltaTime, offsetY, 0);
				Quaternion up = Quaternion.LookRotation(transform.forward, hit.normal);
				transform.rotation = Quaternion.RotateTowards(transform.rotation,up,Time.deltaTime * rotateSpeed);
			}
		}
	}
	
	/* interface */ void InitReset(ResurrectPoint rp)
	{
		rp.resetAction += ResetState;
	}
	
	/* interface */ public void ResetState()
	{
		transform.position = start.position;
		transform.rotation = start.rotation;
		isActive = false;
	}
}
