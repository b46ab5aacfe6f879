/*
 * Player body that only reports the FallDeath type and adds no behaviour.
 */
using UnityEngine;

public class FallDeathBody : PlayerBody
{
  public override Player.BodyType GetBodyType()
  {
    return Player.BodyType.FallDeath;
  }
}
