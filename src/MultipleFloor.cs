/*
 * A plain floor of stacked pieces that reports the MultipleFloor type.
 */
using UnityEngine;

/// <summary>
/// 縦に複数枚を繋げた床.
/// </summary>
public class MultipleFloor : Floor {

    public override MapObjectType GetObjectType() {
        return MapObjectType.MultipleFloor;
    }
}
