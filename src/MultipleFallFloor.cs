/*
 * A falling floor of stacked pieces. After the base mesh update, it gives every direct child the
 * same MultipleFallFloor mesh chosen by stage: stages 4, 5 and 6 use indexes 1, 2 and 3, and any
 * other stage uses index 0.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 複数枚を縦に繋げた落ちる床.
/// </summary>
public class MultipleFallFloor : FallFloor {

    public override MapObjectType GetObjectType() {
        return MapObjectType.MultipleFallFloor;
    }

    public override void UpdateForm() {
        base.UpdateForm();

        List<Mesh> meshList = new List<Mesh>(Resources.LoadAll<Mesh>("Prefab/Mesh/MultipleFallFloor"));
        int meshNo = 0;
        if (GameCalculator.GetStageNo() == 4) {
            meshNo = 1;
        } else if (GameCalculator.GetStageNo() == 5) {
            meshNo = 2;
        } else if (GameCalculator.GetStageNo() == 6) {
            meshNo = 3;
        }

        // The first child becomes _originalChild, replacing the FloorChild template found in Init.
        _originalChild = transform.GetChild(0).gameObject;
        _originalChild.GetComponent<MeshFilter>().sharedMesh = meshList[meshNo];

        foreach (Transform child in transform) {
            child.GetComponent<MeshFilter>().sharedMesh = _originalChild.GetComponent<MeshFilter>().sharedMesh;
        }
    }
}
