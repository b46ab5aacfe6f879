/*
 * A moving floor whose UpdateForm, after the base mesh change, turns its switch child to face the
 * auto-move offset _distance.
 */
using UnityEngine;

/// <summary>
/// 自動移動床.
/// </summary>
public class AutoMoveFloor : MoveFloor {

    public override MapObjectType GetObjectType() {
        return MapObjectType.AutoMoveFloor;
    }

    public override void UpdateForm() {
        base.UpdateForm();
        AdjustSwitch(_distance);
    }
}
