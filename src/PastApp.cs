/*
 * Two-member enum whose members take the values 0 and 1 in declaration order.
 */
using UnityEngine;

public enum PastApp {
	GoalGod,
	GoalGod2,
}
