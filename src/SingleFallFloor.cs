/*
 * A single-piece falling floor whose riders attach to the visual child, so they fall along with
 * it. UpdateForm picks that child's mesh by stage: stages 4, 5 and 6 use indexes 1, 2 and 3, and
 * other stages use 0.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 落ちる床.
/// </summary>
public class SingleFallFloor : FallFloor {

    protected override void SetChild(GameObject child, GameObject parent) {
        // The parent argument is ignored. _rendererObject must already be set, which UpdateForm
        // and Init both do.
        child.transform.SetParent(_rendererObject.transform, true);
    }

    public override MapObjectType GetObjectType() {
        return MapObjectType.SingleFallFloor;
    }

    public override void UpdateForm() {
        base.UpdateForm();

        List<Mesh> meshList = new List<Mesh>(Resources.LoadAll<Mesh>("Prefab/Mesh/SingleFallFloor"));
        int meshNo = 0;
        if (GameCalculator.GetStageNo() == 4) {
            meshNo = 1;
        } else if (GameCalculator.GetStageNo() == 5) {
            meshNo = 2;
        } else if (GameCalculator.GetStageNo() == 6) {
            meshNo = 3;
        }

        _rendererObject = transform.GetChild(0).gameObject;
        _rendererObject.GetComponent<MeshFilter>().sharedMesh = meshList[meshNo];
    }
}
