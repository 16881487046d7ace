/*
 * Keeps one static game state, starting at none, readable from anywhere.
 */
using UnityEngine;

public class GameState : MonoBehaviour {
	public static eGameState state = eGameState.none;
}
