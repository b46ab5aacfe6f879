/*
 * Player body for the ending scene; it reports itself as the Ending body type.
 */
using UnityEngine;

public class EndingBody : PlayerBody
{
    protected override void Awake()
    {
        base.Awake();
    }

    public override Player.BodyType GetBodyType()
    {
        return Player.BodyType.Ending;
    }
}
