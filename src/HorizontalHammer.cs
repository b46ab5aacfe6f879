/*
 * Obstacle that turns half a revolution about Y per cycle, in the direction set by
 * _isPlusRotation. It also swaps its first child's mesh to suit the current stage and area. Meshes
 * are loaded into a cached list on the first Init, and UpdateForm reloads them on every call
 * outside play mode.
 */
using UnityEngine;
using System.Collections.Generic;

public class HorizontalHammer : RotationObstacle
{
  [SerializeField]
  [Header("横回転ハンマー")]
  private bool _isPlusRotation = true;

  private List<Mesh> _meshList = new List<Mesh>();

  public override void Init(StageData.ObjectData objectData)
  {
    // Loading only while the list is empty keeps a reused pooled hammer from loading its meshes
    // again.
    if (_meshList.Count == 0)
    {
      _meshList = new List<Mesh>(Resources.LoadAll<Mesh>("Prefab/Mesh/HorizontalHammer"));
    }
    base.Init(objectData);
  }

  protected override Vector3 GetNextRotation(Vector3 startRotation)
  {
    Vector3 newRotation = startRotation;
    // Example: a start y of 30 gives 210 when rotating plus, or -150 when rotating minus.
    newRotation.y += _isPlusRotation ? 180 : -180;
    return newRotation;
  }

  public override MapObjectType GetObjectType()
  {
    return MapObjectType.HorizontalHammer;
  }

  public override void UpdateForm()
  {
    // Stages 5 and 6 load one fixed mesh directly and skip the name search.
    if (GameCalculator.GetStageNo() == 5)
    {
      transform.GetChild(0).GetComponent<MeshFilter>().sharedMesh = Resources.Load<Mesh>("Prefab/Mesh/HorizontalHammer/5/main_enemy_1");
      return;
    }
    else if (GameCalculator.GetStageNo() == 6)
    {
      transform.GetChild(0).GetComponent<MeshFilter>().sharedMesh = Resources.Load<Mesh>("Prefab/Mesh/HorizontalHammer/6/main_enemy_1");
      return;
    }

    if (!Application.isPlaying)
    {
      _meshList = new List<Mesh>(Resources.LoadAll<Mesh>("Prefab/Mesh/HorizontalHammer"));
    }

    int stageNo = GameCalculator.GetStageNo();
    string searchName = string.Format("main_enemy_1_{0}", stageNo);
    // Stage 4 chooses by area, using the zero-based area number plus one. For example, area 0
    // searches for main_enemy_1_1.
    if (stageNo == 4)
    {
      int areaNo = GameCalculator.GetAreaNo() + 1;
      searchName = string.Format("main_enemy_1_{0}", areaNo);
    }

    // If no mesh name matches, the current mesh is left in place.
    foreach (Mesh mesh in _meshList)
    {
      if (mesh.name == searchName)
      {
        transform.GetChild(0).GetComponent<MeshFilter>().sharedMesh = mesh;
      }
    }
  }
}
