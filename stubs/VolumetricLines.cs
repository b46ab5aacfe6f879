// Stand-in for the VolumetricLines add-on: the line component holds its colour and end points;
// nothing is drawn.
using UnityEngine;

namespace VolumetricLines
{
    public class VolumetricLineBehavior : MonoBehaviour
    {
        public Color LineColor = Color.white;
        public Vector3 StartPos;
        public Vector3 EndPos;
    }
}
