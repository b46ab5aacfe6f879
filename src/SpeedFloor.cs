/*
 * A moving floor that pushes the player during contact by setting the controller's outside force
 * to _velocity on every collision-stay frame. Outside stage 4, the switch child is an arrow turned
 * along _velocity, and its mesh cycles through the SpeedArrow meshes every MESH_CHANGE_SPAN
 * seconds. In stage 4 the arrow is hidden and the floor's own mesh is chosen by area name instead.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 変速床.
/// </summary>
public class SpeedFloor : MoveFloor {

    /// <summary>
    /// 移動方向.
    /// </summary>
    [SerializeField]
    [Header("変速床")]
    Vector3 _velocity;

    List<Mesh> _arrowMeshList = new List<Mesh>();
    int _arrowMeshNo = 0;
    List<Mesh> _floorMeshList = new List<Mesh>();
    float _meshChangeLimit;

    /// <summary>
    /// メッシュを変える間隔.
    /// </summary>
    const float MESH_CHANGE_SPAN = 0.1f;


    public override void Init(StageData.ObjectData objectData) {
        // Both mesh lists are loaded only while empty, so repeated Init calls reuse them.
        if(_arrowMeshList.Count == 0) {
            _arrowMeshList = new List<Mesh>(Resources.LoadAll<Mesh>("Prefab/Mesh/SpeedArrow"));
        }
        if (_floorMeshList.Count == 0) {
            _floorMeshList = new List<Mesh>(Resources.LoadAll<Mesh>("Prefab/Mesh/SpeedFloor"));
        }

        base.Init(objectData);
        JsonUtility.FromJsonOverwrite(objectData.jsonData, this);
        _meshChangeLimit = MESH_CHANGE_SPAN;
    }

    protected override void Update() {
        base.Update();
        if(GameCalculator.GetStageNo() == 4) {
            return;
        }
        _meshChangeLimit -= Time.deltaTime;
        if(_meshChangeLimit > 0) {
            return;
        }

        _meshChangeLimit = MESH_CHANGE_SPAN;
        _arrowMeshNo += 1;
        // The index wraps around. With 4 arrow meshes it runs 1, 2, 3, 0.
        if(_arrowMeshNo == _arrowMeshList.Count) {
            _arrowMeshNo = 0;
        }
        GetSwitch().GetComponent<MeshFilter>().sharedMesh = _arrowMeshList[_arrowMeshNo];
    }

    /// <summary>
    /// プレイヤーと衝突し続けた時
    /// </summary>
    protected override void OnCollisionStayPlayer(Player player) {
        // The force is assigned, not added, on each frame of contact.
        SingletonMonoBehaviour<PlayerController>.Instance.OutsideForce = _velocity;
    }

    /// <summary>
    /// スピートフロアの情報取得.
    /// </summary>
    public override MapObjectType GetObjectType() {
        return MapObjectType.SpeedFloor;
    }

    public override void UpdateForm() {
        base.UpdateForm();
        if (GameCalculator.GetStageNo() == 4) {
            if (!Application.isPlaying) {
                _floorMeshList = new List<Mesh>(Resources.LoadAll<Mesh>("Prefab/Mesh/SpeedFloor"));
            }
            var areaNo = GameCalculator.GetAreaNo() + 1;
            // Traced for area 9: areaNo becomes 10, so the name is main_block_boost_1.
            var meshName = string.Format("main_block_boost_{0}", areaNo - 9);
            // If no mesh matches the name, the floor keeps its current mesh.
            foreach (var mesh in _floorMeshList) {
                if(mesh.name == meshName) {
                    GetComponent<MeshFilter>().sharedMesh = mesh;
                }
            }
            GetSwitch().gameObject.SetActive(false);
        } else {
            AdjustSwitch(_velocity);
        }
    }
}
