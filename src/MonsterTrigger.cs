/*
 * Forwards hit, stomp, head and throw messages from this object to the assigned Monster.
 */
using UnityEngine;

public class MonsterTrigger : MonoBehaviour {
	public Monster monster;
	
	private void OnStepHit () {
		monster.OnStepHit(true);
	}

	private void OnHit () {
		monster.OnHit();
	}
	
	private void OnHeadHit () {
		monster.OnHeadHit();
	}

	private void OnThrowHit () {
		monster.OnThrowHit();
	}
}
