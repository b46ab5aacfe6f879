/*
 * Share locations; none is numbered, so Title is 0 through Miss at 3.
 */
using UnityEngine;

public enum ShareLocation  {
    Title,
    Result,
    Clear,
    Miss
}
