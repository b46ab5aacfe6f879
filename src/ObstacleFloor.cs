/*
 * A floor that other floors never carry. In stage 4 it gives one fixed mesh to itself and to every
 * descendant that has a MeshFilter. In other stages it uses the base floor's mesh choice.
 */
using UnityEngine;

/// <summary>
/// 障害床.
/// </summary>
public class ObstacleFloor : Floor {
    
    public override MapObjectType GetObjectType() {
        return MapObjectType.ObstacleFloor;
    }

    public override bool CanRideFloor() {
        return false;
    }

    public override void UpdateForm() {
        if (GameCalculator.GetStageNo() == 4) {
            SetMesh(transform);
        } else {
            base.UpdateForm();
        }
    }

    private void SetMesh(Transform target) {
        if (target.GetComponent<MeshFilter>() != null) {
            target.GetComponent<MeshFilter>().sharedMesh = Resources.Load<Mesh>("Prefab/Mesh/ObstacleFloor/main_block_boost_1");
        }
        foreach (Transform child in target) {
            SetMesh(child);
        }
    }
}
