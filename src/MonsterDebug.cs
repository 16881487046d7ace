/*
 * When debug is set, keys pressed each frame call the Monster on the same object: H hits, D kills,
 * T turns with direction 1, and R resets.
 */
using UnityEngine;

public class MonsterDebug : MonoBehaviour {
	public bool debug = false;
	private int direction = 1;

	void Update () {
		if (!debug)
			return;
		Monster monster = GetComponent<Monster>();
		if (Input.GetKeyDown(KeyCode.H)) {
			monster.OnHit();
		}
		if (Input.GetKeyDown(KeyCode.D)) {
			monster.OnDead(false);
		}
		if (Input.GetKeyDown(KeyCode.T)) {
			monster.direction = direction;
			monster.OnTurn();
		}
		if (Input.GetKeyDown(KeyCode.R)) {
			monster.OnReset();
		}
	}
}
