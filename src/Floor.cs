/*
 * A base floor built from one template child tagged FloorChild plus copies of it at stored local
 * positions, which also carries whatever stands on it. At stage-building time, CheckRidingObject
 * records the piece positions and, for each one, whether a ridable object sits above it. Init
 * rebuilds the copies and one empty rider slot for each flag. Each Update raycasts upward from
 * every flagged slot that is still empty and reparents the object it finds under that floor piece.
 * Release hands riders back to the floor's parent and destroys the copies, while
 * ChangeMeshIfNeeded picks piece meshes by stage, area and x position.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 普通の床.
/// </summary>
public class Floor : MapObject {

    /// <summary>
    /// Local position of each floor piece, filled by SetChildPosition.
    /// </summary>
    [SerializeField]
    protected List<Vector3> _childPostionList;
    protected GameObject _originalChild;

    /// <summary>
    /// One flag per piece, or a single flag when there are no pieces, telling Update to look for a
    /// rider there. A flag is cleared when the rider it finds is another Floor.
    /// </summary>
    [SerializeField]
    [Header("床")]
    List<bool> _isRidingObjectList = new List<bool>();
    /// <summary>
    /// The rider found for each flagged slot, index-aligned with _isRidingObjectList and null until
    /// something is found.
    /// </summary>
    List<GameObject> _ridingObjectList = new List<GameObject>();
    protected List<GameObject> _floorList = new List<GameObject>();
    List<Mesh> _meshList = new List<Mesh>();


    public override void Init(StageData.ObjectData objectData) {
        // Meshes are loaded from Resources only when the cache is empty, because the same floor
        // can be initialised many times.
        if (_meshList.Count == 0) {
            _meshList = new List<Mesh>(Resources.LoadAll<Mesh>("Prefab/Mesh/Floor"));
        }
        base.Init(objectData);
        // If several children carry the tag, the last one becomes the template. Any non-empty
        // position list needs at least one such child.
        foreach (Transform child in transform) {
            if (child.gameObject.tag == "FloorChild") {
                _originalChild = child.gameObject;
            }
        }

        _floorList = new List<GameObject>();
        for (int cnt = 0; cnt < _childPostionList.Count; cnt++) {
            // The template itself is reused only when the distance is exactly zero. Any other
            // position, however close, gets a clone named after its index.
            if (Vector3.Distance(_originalChild.transform.localPosition, _childPostionList[cnt]) == 0) {
                _floorList.Add(_originalChild);
            } else {
                var floorObject = Instantiate(_originalChild);
                floorObject.transform.SetParent(transform, true);
                floorObject.transform.localPosition = _childPostionList[cnt];
                floorObject.name = cnt.ToString();
                _floorList.Add(floorObject);
            }
        }

        // Slots start empty and line up one-to-one with the flags. Update fills them in.
        _ridingObjectList = new List<GameObject>();
        foreach (var isRidingObject in _isRidingObjectList) {
            _ridingObjectList.Add(null);
        }
    }


    public override void Release() {
        base.Release();
        // Riders are reparented to the floor's parent with their world position kept, so they stay
        // where they are but no longer belong to this floor.
        foreach (var ridingObject in _ridingObjectList) {
            if (ridingObject != null) {
                ridingObject.transform.SetParent(transform.parent, true);
            }
        }

        _ridingObjectList = new List<GameObject>();
        _isRidingObjectList = new List<bool>();

        foreach (var floor in _floorList) {
            // The template survives, so the next Init can clone it again.
            if (floor != _originalChild) {
                Destroy(floor);
            }
        }
        _floorList = new List<GameObject>();
    }


    protected virtual void Update() {
        for (int cnt = 0; cnt < _isRidingObjectList.Count; cnt++) {
            // どのオブジェクトが乗っているか分からないもの
            if (!_isRidingObjectList[cnt]) {
                continue;
            }

            // 床にくっついているオブジェクト
            if (_ridingObjectList[cnt] != null) {
                continue;
            }

            // A slot with no matching piece, such as the single flag of a floor with no pieces,
            // raycasts from the floor object itself.
            GameObject floor = gameObject;
            if (_floorList.Count > cnt) {
                floor = _floorList[cnt];
            }
            //  上にあるオブジェクトを親オブジェクトに設定
            var ridingObject = GetRidingObject(floor.transform.position);
            if (ridingObject == null) {
                continue;
            }

            // 乗っているモノが親オブジェクトの場合
            if (Application.isPlaying) {
                // At play time the hit is walked up to the ancestor that shares this floor's
                // parent, so a whole map object is carried instead of one of its collider
                // children.
                while (ridingObject.transform.parent != transform.parent) {
                    ridingObject = ridingObject.transform.parent.gameObject;
                }
                // A floor standing on a floor is not carried, and its flag is cleared so it is not
                // searched for again.
                if (ridingObject.gameObject.GetComponent<Floor>() != null) {
                    _isRidingObjectList[cnt] = false;
                    continue;
                }
            }

            _ridingObjectList[cnt] = ridingObject;
            // SetChild is virtual so that subclasses can attach riders to a different object.
            SetChild(_ridingObjectList[cnt], floor);
        }
    }

    protected virtual void SetChild(GameObject child, GameObject parent) {
        child.transform.SetParent(parent.transform, true);
    }

    protected void SetIsRidingObject(Vector3 targetPosition) {
        _isRidingObjectList.Add(GetRidingObject(targetPosition) != null);
    }

    /// <summary>
    /// 上に乗っているオブジェクトを取得
    /// </summary>
    private GameObject GetRidingObject(Vector3 targetPosition) {
        // Casts 10 units straight up along +Y from the given point.
        RaycastHit hit = PhysicsExtentsion.RaycastAndDraw(targetPosition, new Vector3(0, 1, 0), 10);
        if (hit.collider == null) {
            return null;
        }

        // Colliders tagged NoRiding, such as the switch child of MoveFloor, never count as riders.
        if (hit.collider.gameObject.tag == "NoRiding") {
            return null;
        }

        // The MapObject may be on the collider's object or on one of its ancestors. The collider's
        // own object is returned, not the MapObject.
        MapObject mapObject = hit.collider.gameObject.GetComponent<MapObject>();
        if (mapObject == null) {
            mapObject = hit.collider.gameObject.GetComponentInParent<MapObject>();
        }
        if (mapObject == null) {
            return null;
        }
        if (mapObject.CanRideFloor() == false) {
            return null;
        }

        return hit.collider.gameObject;
    }

    /// <summary>
    /// ステージ作成時に床の位置を設定.
    /// </summary>
    protected virtual void SetChildPosition() {
        // Only direct children tagged FloorChild are recorded, in child order.
        _childPostionList = new List<Vector3>();
        foreach (Transform child in transform) {
            if (child.gameObject.tag == "FloorChild") {
                _childPostionList.Add(child.localPosition);
            }
        }
    }

    /// <summary>
    /// Children are updated first, each starting from the caller's meshNo. The index is then
    /// adjusted for this object. For example, stage 1, area 0, |x| = 2 gives 1; stage 2, area 1, x
    /// = 0 gives 1 + 1 = 2; any stage 2 object in area 2 gives 8; stage 3 area 2 gives 0, or 1 when
    /// |x| = 2.
    /// </summary>
    protected virtual void ChangeMeshIfNeeded(GameObject target, int meshNo) {
        foreach (Transform child in target.transform) {
            ChangeMeshIfNeeded(child.gameObject, meshNo);
        }

        if (GameCalculator.GetStageNo() == 1) {
            if (meshNo != 0 || Mathf.Abs(target.transform.position.x) == 2) {
                meshNo += 1;
            }
        } else if (GameCalculator.GetStageNo() == 2) {
            // In stage 2, objects whose name contains AutoMoveFloor keep their mesh.
            if(target.gameObject.name.Contains("AutoMoveFloor")) {
                return;
            }
            meshNo += 1;
            // In play mode the live area comes from MapManager. In the editor it comes from
            // GameCalculator.
            if (Application.isPlaying) {
                if (Mathf.Abs(target.transform.position.x) == 2 && SingletonMonoBehaviour<MapManager>.Instance.AreaNo < 2) {
                    meshNo -= 1;
                }
            } else {
                if (Mathf.Abs(target.transform.position.x) == 2 && GameCalculator.GetAreaNo() < 2) {
                    meshNo -= 1;
                }
            }
            if (Application.isPlaying) {
                if (SingletonMonoBehaviour<MapManager>.Instance.AreaNo == 2) {
                    meshNo = 8;
                }
            } else {
                if (GameCalculator.GetAreaNo() == 2) {
                    meshNo = 8;
                }
            }
        } else if (GameCalculator.GetStageNo() == 3) {
            if (Application.isPlaying) {
                if (SingletonMonoBehaviour<MapManager>.Instance.AreaNo == 2) {
                    meshNo = 0;
                    if (Mathf.Abs(target.transform.position.x) == 2) {
                        meshNo = 1;
                    }
                }
            } else {
                if (GameCalculator.GetAreaNo() == 2) {
                    meshNo = 0;
                    if (Mathf.Abs(target.transform.position.x) == 2) {
                        meshNo = 1;
                    }
                }
            }
        }
        if (GameCalculator.GetStageNo() == 6) {
            meshNo -= 1;
        }

        if (target.GetComponent<MeshFilter>() == null) {
            return;
        }
        // Outside play mode the cache may never have been filled, so the meshes are reloaded on
        // every call.
        if (!Application.isPlaying) {
            _meshList = new List<Mesh>(Resources.LoadAll<Mesh>("Prefab/Mesh/Floor"));
        }
        // Only a mesh that is already one of the floor meshes is replaced, so other meshes keep
        // theirs. An index past the end of the list also leaves the mesh unchanged.
        if (!_meshList.Contains(target.GetComponent<MeshFilter>().sharedMesh)) {
            return;
        }
        if (meshNo >= _meshList.Count) {
            return;
        }
        target.GetComponent<MeshFilter>().sharedMesh = _meshList[meshNo];
    }

    /// <summary>
    /// Rebuilds the piece positions, then samples one rider flag per piece at transform.position
    /// plus the local offset, with no rotation or scale applied. When there are no pieces it
    /// samples once at the floor's own position. It finishes by refreshing the meshes.
    /// </summary>
    public virtual void CheckRidingObject() {
        _isRidingObjectList = new List<bool>();

        SetChildPosition();
        foreach (var childPosition in _childPostionList) {
            SetIsRidingObject(transform.position + childPosition);
        }
        if (_childPostionList.Count == 0) {
            SetIsRidingObject(transform.position);
        }
        UpdateForm();
    }

    public override MapObjectType GetObjectType() {
        return MapObjectType.Floor;
    }

    /// <summary>
    /// The area number is used as the starting mesh index.
    /// </summary>
    public override void UpdateForm() {
        var areaNo = GameCalculator.GetAreaNo();
        ChangeMeshIfNeeded(gameObject, areaNo);
    }
}
