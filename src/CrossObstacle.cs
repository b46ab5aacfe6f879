/*
 * Obstacle whose only behaviour is its look: Init loads the CrossObstacle meshes once, and
 * UpdateForm applies a fixed mesh for stages 5 and 6 or otherwise the mesh named after the current
 * area.
 */
using System.Collections.Generic;
using UnityEngine;
using static StageData;

public class CrossObstacle : MapObject
{
    private List<Mesh> _meshList = new List<Mesh>();

    public override void Init(ObjectData objectData)
    {
        if (_meshList.Count == 0)
        {
            _meshList = new List<Mesh>(Resources.LoadAll<Mesh>("Prefab/Mesh/CrossObstacle"));
        }
        base.Init(objectData);

    }

    public override void UpdateForm()
    {
        if(GameCalculator.GetStageNo() == 5)
        {
            GetComponent<MeshFilter>().sharedMesh = Resources.Load<Mesh>("Prefab/Mesh/CrossObstacle/5/main_enemy_6");
            return;
        }

        if (GameCalculator.GetStageNo() == 6)
        {
            GetComponent<MeshFilter>().sharedMesh = Resources.Load<Mesh>("Prefab/Mesh/CrossObstacle/6/main_enemy_6");
            return;
        }

        // Outside play mode Init has not filled the list, so it is loaded here.
        if (!Application.isPlaying)
        {
            _meshList = new List<Mesh>(Resources.LoadAll<Mesh>("Prefab/Mesh/CrossObstacle"));
        }

        // For example, area 0 selects "main_enemy_6_1"; with no match the mesh is left unchanged.
        int no = GameCalculator.GetAreaNo() + 1;
        string name = string.Format("main_enemy_6_{0}", no);

        foreach (Mesh mesh in _meshList)
        {
            if (mesh.name == name)
            {
                GetComponent<MeshFilter>().sharedMesh = mesh;
            }
        }
    }

    public override MapObjectType GetObjectType()
    {
        return MapObjectType.CrossObstacle;
    }
}
