/*
 * Editor context-menu helper that lays children out in rows of 2*_xRange+1 along x, moving to the
 * next z row after each full row. For example, a range of 2 gives rows from -2 to 2.
 */
using UnityEngine;

public class MapObjectSetter : MonoBehaviour
{
  [SerializeField]
  private int _xRange = 2;

  [ContextMenu("Set")]
  private void Set()
  {
    int x = -_xRange;
    int z = 0;

    foreach (Transform trans in transform)
    {
      trans.localPosition = new Vector3(x, 0, z);
      x++;

      if (x == _xRange + 1)
      {
        x = -_xRange;
        z++;
      }
    }
  }
}
