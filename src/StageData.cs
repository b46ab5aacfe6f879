/*
 * Holds one stage's layout as a ScriptableObject asset: spawn and goal points, speed, switch area
 * points, map object names and a serializable list of placed objects with pose, shadow flag and
 * JSON text.
 */
using System.Collections.Generic;
using UnityEngine;

public class StageData : ScriptableObject
{
    public Vector3 SpwanPoint;

    public Vector3 GoalPoint;

    public List<float> SwitchAreaPointList;

    public float GameSpeed;

    public List<string> ContainMapObjectList;

    [System.Serializable]
    public class ObjectData
    {
        public MapObjectType ObjectType;

        public Vector3 Position;
        public Quaternion Rotation;

        public bool HasShadow;

        public string jsonData;
    }

    public List<ObjectData> ObjectDataList = new List<ObjectData>();
}
