/*
 * Obstacle that flips about z between 0 and 180 degrees and shakes the camera as each swing ends.
 * The child tagged Obstacle is the hammer. The child tagged NoRiding is a base, which LateUpdate
 * holds at a fixed rotation and moves only by the object's vertical change since Init. UpdateForm
 * realigns the base and picks base and hammer meshes by stage and area. The mesh lists are loaded
 * once at Init and reloaded on each call outside play mode.
 */
using UnityEngine;
using System.Collections.Generic;

public class VerticalHammer : RotationObstacle
{
  private GameObject _base;
  private GameObject _hammer;
  private Quaternion _baseRotation;
  private Vector3    _basePosition;
  private float      _initialY;

  private List<Mesh> _hammerMeshList = new List<Mesh>();
  private List<Mesh> _baseMeshList = new List<Mesh>();

  public override void Init(StageData.ObjectData objectData)
  {
    // The children must be found before the base is aligned or its transform recorded below.
    SetBaseAndHammer();

    if (_hammerMeshList.Count == 0)
    {
      _hammerMeshList = new List<Mesh>(Resources.LoadAll<Mesh>("Prefab/Mesh/VerticalHammer/Hammer"));
    }

    if (_baseMeshList.Count == 0)
    {
      _baseMeshList = new List<Mesh>(Resources.LoadAll<Mesh>("Prefab/Mesh/VerticalHammer/Base"));
    }

    // The base Init starts the first rotation. The base is then aligned, and its rotation, its
    // position and the object's height are recorded as the references LateUpdate works from.
    base.Init(objectData);
    AdJustBase();
    _baseRotation = _base.transform.rotation;
    _basePosition = _base.transform.position;
    _initialY     = transform.position.y;
  }

  private void SetBaseAndHammer()
  {
    if (_base != null)
    {
      return;
    }

    // If several children share a tag, the last one wins. If no child has a tag, the matching
    // field stays unset.
    foreach (Transform child in transform)
    {
      if (child.gameObject.tag == "NoRiding")
      {
        _base = child.gameObject;
      }
      if (child.gameObject.tag == "Obstacle")
      {
        _hammer = child.gameObject;
      }
    }
  }

  protected override Vector3 GetNextRotation(Vector3 startRotation)
  {
    Vector3 newRotation = startRotation;
    // Example: a start z of 180 gives 0, and a start z of 0 gives 180, so the hammer swings back
    // and forth.
    if (startRotation.z > 0)
    {
      newRotation.z = 0;
    }
    else
    {
      newRotation.z = 180;
    }

    return newRotation;
  }

  protected override void OnFinishedRotation()
  {
    // The next swing is queued first, then the camera shakes at this object's z position.
    base.OnFinishedRotation();
    SingletonMonoBehaviour<CameraController>.Instance.Shake(transform.position.z, 1.0f);
  }

  protected override void LateUpdate()
  {
    base.LateUpdate();

    // Restoring the recorded rotation cancels the rotation the base would inherit from its parent.
    _base.transform.rotation = _baseRotation;
    Vector3 newBasePos = _basePosition;
    // Example: if the object is 0.3 higher than at Init, the base sits 0.3 above its recorded
    // position.
    newBasePos.y += transform.position.y - _initialY;
    _base.transform.position = newBasePos;
  }

  private void AdJustBase()
  {
    // The world rotation is cleared first, then the local y angle is zeroed. The base is then
    // placed at the object's position and raised by 0.5.
    _base.transform.rotation = Quaternion.identity;
    Vector3 rotation = _base.transform.localRotation.eulerAngles;
    rotation.y = 0;
    _base.transform.localRotation = Quaternion.Euler(rotation);
    _base.transform.position = transform.position;
    _base.transform.addPositionY(0.5f);
  }

  public override MapObjectType GetObjectType()
  {
    return MapObjectType.VerticalHammer;
  }

  public override void UpdateForm()
  {
    SetBaseAndHammer();
    AdJustBase();

    if (GameCalculator.GetStageNo() == 5)
    {
      _base.GetComponent<MeshFilter>().sharedMesh   = Resources.Load<Mesh>("Prefab/Mesh/VerticalHammer/5/main_enemy_2_1");
      _hammer.GetComponent<MeshFilter>().sharedMesh = Resources.Load<Mesh>("Prefab/Mesh/VerticalHammer/5/main_enemy_2_2");
      return;
    }
    else if (GameCalculator.GetStageNo() == 6)
    {
      _base.GetComponent<MeshFilter>().sharedMesh   = Resources.Load<Mesh>("Prefab/Mesh/VerticalHammer/6/main_enemy_2_1");
      _hammer.GetComponent<MeshFilter>().sharedMesh = Resources.Load<Mesh>("Prefab/Mesh/VerticalHammer/6/main_enemy_2_2");
      return;
    }

    if (!Application.isPlaying)
    {
      _hammerMeshList = new List<Mesh>(Resources.LoadAll<Mesh>("Prefab/Mesh/VerticalHammer/Hammer"));
      _baseMeshList   = new List<Mesh>(Resources.LoadAll<Mesh>("Prefab/Mesh/VerticalHammer/Base"));
    }

    int stageNo = GameCalculator.GetStageNo();
    // Example: stage 3 gives the hammer name main_enemy_2_6. The base name computed here is kept
    // only for stage 1.
    string hammerName = string.Format("main_enemy_2_{0}", stageNo * 2);
    string baseName  = string.Format("main_enemy_2_{0}", (stageNo * 2) - 1);
    if (stageNo != 1)
    {
      // 1-1だけ、base_1になるから無理に作ったのはこれ！
      baseName = "main_enemy_2_5";
    }
    // Stage 4 overrides both names by area, using the zero-based area number plus one. For
    // example, area 1 gives main_enemy_2_2_a for the hammer and main_enemy_2_2_b for the base.
    if (stageNo == 4)
    {
      int areaNo = GameCalculator.GetAreaNo() + 1;
      hammerName = string.Format("main_enemy_2_{0}_a", areaNo);
      baseName  = string.Format("main_enemy_2_{0}_b", areaNo);
    }

    // If no mesh name matches, the hammer and base keep their current meshes.
    foreach (Mesh mesh in _hammerMeshList)
    {
      if (mesh.name == hammerName)
      {
        _hammer.GetComponent<MeshFilter>().sharedMesh = mesh;
      }
    }

    foreach (Mesh mesh in _baseMeshList)
    {
      if (mesh.name == baseName)
      {
        _base.GetComponent<MeshFilter>().sharedMesh = mesh;
      }
    }

  }
}
