/*
 * Text constants; SCORE_UNIT holds the percent sign used as the score unit.
 */
using UnityEngine;

public static class NameData
{
	public const string SCORE_UNIT = "%";
}
