/*
 * Obstacle that loads its per-area prefabs from Prefab/Mesh/Obstacle2 and reports
 * MapObjectType.Obstacle2.
 */
using UnityEngine;

public class Obstacle2 : Obstacle
{
    protected override string GetMeshPath()
    {
        return "Prefab/Mesh/Obstacle2";
    }

    public override MapObjectType GetObjectType()
    {
        return MapObjectType.Obstacle2;
    }
}
