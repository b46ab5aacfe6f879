/*
 * Missile that flies in a straight line through LinearMovementObstacle. Init loads the missile
 * meshes once and shows or hides its shadow child from objectData.HasShadow. UpdateForm puts a
 * mesh on the "Body" child, picked by stage or by area.
 */
using System.Collections.Generic;
using UnityEngine;
using static StageData;

public class Missile : LinearMovementObstacle
{
    private List<Mesh> _meshList = new List<Mesh>();

    public override void Init(ObjectData objectData)
    {
        if (_meshList.Count == 0)
        {
            _meshList = new List<Mesh>(Resources.LoadAll<Mesh>("Prefab/Mesh/Missile"));
        }

        base.Init(objectData);

        transform.GetComponentInChildren<Shadow>().gameObject.SetActive(objectData.HasShadow);
    }

    public override void UpdateForm()
    {
        if (GameCalculator.GetStageNo() == 5)
        {
            transform.FindChild("Body").GetComponent<MeshFilter>().sharedMesh = Resources.Load<Mesh>("Prefab/Mesh/Missile/5/main_enemy_5");
            return;
        }

        if (GameCalculator.GetStageNo() == 6)
        {
            transform.FindChild("Body").GetComponent<MeshFilter>().sharedMesh = Resources.Load<Mesh>("Prefab/Mesh/Missile/6/main_enemy_5");
            return;
        }

        if (!Application.isPlaying)
        {
            _meshList = new List<Mesh>(Resources.LoadAll<Mesh>("Prefab/Mesh/Missile"));
        }

        int no = GameCalculator.GetAreaNo() + 1;
        // Areas past the ninth reuse the tenth mesh: area 12 gives 13, capped to
        // "main_enemy_5_10".
        if(no >= 10)
        {
            no = 10;
        }

        string name = string.Format("main_enemy_5_{0}", no);

        // With no matching mesh the body keeps its current mesh.
        foreach (Mesh mesh in _meshList)
        {
            if (mesh.name == name)
            {
                transform.FindChild("Body").GetComponent<MeshFilter>().sharedMesh = mesh;
            }
        }
    }

    public override MapObjectType GetObjectType()
    {
        return MapObjectType.Missile;
    }

    public override bool CanRideFloor()
    {
        return false;
    }
}
