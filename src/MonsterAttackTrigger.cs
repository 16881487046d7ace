/*
 * Only holds an inspector-assigned Monster reference; it defines no behaviour.
 */
using UnityEngine;

public class MonsterAttackTrigger : MonoBehaviour {
	public Monster monster;
}
