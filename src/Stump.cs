/*
 * Map object that only reports the Stump type and uses the base behaviour.
 */
using UnityEngine;

public class Stump : MapObject
{
  public override MapObjectType GetObjectType()
  {
    return MapObjectType.Stump;
  }
}
