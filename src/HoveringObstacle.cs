/*
 * Linear-moving obstacle made of a base child and a spinning propeller child, found by tag. Init
 * loads both mesh sets once, runs the linear movement setup, and then starts the propeller
 * rotation with the same delay as the movement. UpdateForm assigns base and propeller meshes by
 * stage, or by area in stage 4.
 */
using System.Collections.Generic;
using static StageData;
using UnityEngine;

public class HoveringObstacle : LinearMovementObstacle
{
    private GameObject _base;
    private GameObject _propeller;
    private List<Mesh> _propellerMeshList = new List<Mesh>();
    private List<Mesh> _baseMeshList = new List<Mesh>();

    public override void Init(ObjectData objectData)
    {
        // UpdateForm can run outside play mode before any Init, so both methods call this lookup.
        SetBaseAndPropeller();

        if(_propellerMeshList.Count == 0)
        {
            _propellerMeshList = new List<Mesh>(Resources.LoadAll<Mesh>("Prefab/Mesh/HoveringObstacle/Propeller"));
        }
        if (_baseMeshList.Count == 0)
        {
            _baseMeshList = new List<Mesh>(Resources.LoadAll<Mesh>("Prefab/Mesh/HoveringObstacle/Base"));
        }

        // Must run before reading _tweenPosition, which the base Init creates and gives its delay.
        base.Init(objectData);

        TweenRotation rotation = _propeller.GetComponent<TweenRotation>();
        // Matches the movement delay so the propeller starts spinning when the obstacle starts
        // moving.
        rotation.delay = _tweenPosition.delay;
        rotation.PlayForward();
        rotation.ResetToBeginning();
    }

    private void SetBaseAndPropeller()
    {
        // Children are cached after the first lookup; if no child is tagged "Obstacle", the scan
        // is repeated on each call.
        if (_base != null)
        {
            return;
        }

        // If several children share a tag, the last one found wins.
        foreach (Transform child in transform)
        {
            if (child.gameObject.tag == "Obstacle")
            {
                _base = child.gameObject;
            }
            if (child.gameObject.tag == "NoRiding")
            {
                _propeller = child.gameObject;
            }
        }
    }

    public override MapObjectType GetObjectType()
    {
        return MapObjectType.HoveringObstacle;
    }

    public override bool CanRideFloor()
    {
        return false;
    }

    public override void UpdateForm()
    {
        SetBaseAndPropeller();

        if (GameCalculator.GetStageNo() == 5)
        {
            _base.GetComponent<MeshFilter>().sharedMesh = Resources.Load<Mesh>("Prefab/Mesh/HoveringObstacle/5/main_enemy_4_1");
            _propeller.GetComponent<MeshFilter>().sharedMesh = Resources.Load<Mesh>("Prefab/Mesh/HoveringObstacle/5/main_enemy_4_2");
            return;
        }

        if (GameCalculator.GetStageNo() == 6)
        {
            _base.GetComponent<MeshFilter>().sharedMesh = Resources.Load<Mesh>("Prefab/Mesh/HoveringObstacle/6/main_enemy_4_1");
            _propeller.GetComponent<MeshFilter>().sharedMesh = Resources.Load<Mesh>("Prefab/Mesh/HoveringObstacle/6/main_enemy_4_2");
            return;
        }

        if (!Application.isPlaying)
        {
            _propellerMeshList = new List<Mesh>(Resources.LoadAll<Mesh>("Prefab/Mesh/HoveringObstacle/Propeller"));
            _baseMeshList = new List<Mesh>(Resources.LoadAll<Mesh>("Prefab/Mesh/HoveringObstacle/Base"));
        }

        // The propeller uses stage times two and the base uses one less; stage 3 gives propeller
        // "main_enemy_4_6" and base "main_enemy_4_5".
        int no = GameCalculator.GetStageNo();
        string propName = string.Format("main_enemy_4_{0}", no * 2);
        string baseName = string.Format("main_enemy_4_{0}", no * 2 - 1);

        if (no == 4)
        {
            int areano = GameCalculator.GetAreaNo() + 1;
            // In stage 4, area 0 gives "main_enemy_4_1_a" for the propeller and "main_enemy_4_1_b"
            // for the base.
            propName = string.Format("main_enemy_4_{0}_a", areano);
            baseName = string.Format("main_enemy_4_{0}_b", areano);
        }

        foreach (Mesh mesh in _propellerMeshList)
        {
            if (mesh.name == propName)
            {
                _propeller.GetComponent<MeshFilter>().sharedMesh = mesh;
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
