/*
 * Obstacle whose look is rebuilt per area: UpdateForm hides "NoRiding" children, deletes
 * "Obstacle" children and instantiates the area's prefab as a new child. Subclasses change only
 * the prefab folder through GetMeshPath.
 */
using System.Collections.Generic;
using UnityEngine;

public class Obstacle : MapObject
{
    [SerializeField]
    [Header("障害物")]
    private bool _canRide = true;

    protected virtual string GetMeshPath()
    {
        return "Prefab/Mesh/Obstacle1";
    }

    public override MapObjectType GetObjectType()
    {
        return MapObjectType.Obstacle;
    }

    public override void UpdateForm()
    {
        int no = GameCalculator.GetAreaNo() + 1;

        // Children are collected first because destroying them while enumerating the transform
        // would disturb the loop.
        List<GameObject> destroyObjectList = new List<GameObject>();
        foreach (Transform child in transform)
        {
            if (child.gameObject.tag == "NoRiding")
            {
                child.gameObject.SetActive(false);
                continue;
            }

            if (child.gameObject.tag == "Obstacle")
            {
                destroyObjectList.Add(child.gameObject);
                continue;
            }
        }

        foreach (GameObject childObj in destroyObjectList)
        {
            // DestroyImmediate also works outside play mode, where Destroy is not allowed.
            DestroyImmediate(childObj);
        }

        transform.localRotation = Quaternion.identity;

        // The prefab path is the folder plus area index plus one, e.g. "Prefab/Mesh/Obstacle1/3"
        // for area 2.
        GameObject obj = Instantiate(Resources.Load(GetMeshPath() + "/" + no)) as GameObject;
        obj.transform.SetParent(transform, true);
        obj.name = "Child";
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localRotation = Quaternion.Euler(0.0f, -180.0f, 0.0f);
    }

    public override bool CanRideFloor()
    {
        return _canRide;
    }
}
