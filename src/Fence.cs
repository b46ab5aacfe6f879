/*
 * Map object with no behaviour beyond reporting MapObjectType.Fence.
 */
using UnityEngine;

public class Fence : MapObject
{
    public override MapObjectType GetObjectType()
    {
        return MapObjectType.Fence;
    }
}
