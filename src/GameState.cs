/*
 * Phases of a play session; the movement calculator uses Playing and GameClear to gate steering
 * and forward motion.
 */
using UnityEngine;

public enum GameState {
	WaitOpening,
	Opening,
	Playing,
	Pause,
	GameOver,
	GameClear,
}
