/*
 * Keeps a particle system animating while the game is paused. It measures real time between frames
 * and, when timeScale is 0, advances the simulation by that amount itself.
 */
using UnityEngine;


[RequireComponent(typeof(ParticleSystem))]
public class UnpauseParticleSystem : MonoBehaviour 
{
	private float _timeAtLastFrame;
	private ParticleSystem _particleSystem;
	private float _deltaTime;
	
	public void Awake() 
	{
		_timeAtLastFrame = Time.realtimeSinceStartup;
		_particleSystem = gameObject.GetComponent<ParticleSystem>();
	}
	
	public void Update() 
	{
		_deltaTime = Time.realtimeSinceStartup - _timeAtLastFrame;
		_timeAtLastFrame = Time.realtimeSinceStartup;
		
		if (Time.timeScale == 0f) 
		{
			_particleSystem.Simulate(_deltaTime, false, false);
			_particleSystem.Play();
		}
	}
}
