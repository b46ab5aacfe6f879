/*
 * Shadow that stays at its first world height under its parent and shrinks as the parent rises.
 * Its scale is 1 - (1 - d0/d) * 0.4, where d0 is the first vertical gap and d is the current gap.
 * For example, with d0 = 1 and d = 2, scale = 0.8. The shadow is hidden when the downward raycast
 * from it hits no collider.
 */
using UnityEngine;

public class Shadow : MonoBehaviour
{
  private GameObject   _parent;
  private Vector3      _initialScale;
  private float        _initialPositionY;
  private float        _initialDistanceY;
  private MeshRenderer _meshRenderer;

  public void Init()
  {
    // The first Init records the reference values; later calls only reapply the current layout.
    if (_parent == null)
    {
      _parent = transform.parent.gameObject;
      _initialScale = transform.localScale;
      _initialPositionY = transform.position.y;
      _initialDistanceY = (_parent.transform.position.y - transform.position.y);
    }
    else
    {
      // 今LateUpdateでやっている処理を行う。
      LateUpdate();
    }
  }

  // Initで初期化をしないと、LateUpdateが呼ばれないので、
  // enableを切り替えてもスケールとかリセットされない。
  private void LateUpdate()
  {
    // Zeroing the local position and then resetting the world height keeps the shadow directly
    // under the parent at a fixed height.
    transform.localPosition = Vector3.zero;
    transform.setPositionY(_initialPositionY);

    float sub = _parent.transform.position.y - transform.position.y;
    float scale = 1.0f - ((1.0f - (_initialDistanceY / sub)) * 0.4f);
    transform.localScale = _initialScale * scale;

    if (_meshRenderer == null)
    {
      _meshRenderer = gameObject.GetComponent<MeshRenderer>();
    }

    // The renderer is enabled only when the raycast result has a collider.
    _meshRenderer.enabled = PhysicsExtentsion.RaycastAndDraw(transform.position, Vector3.down, 5, -2).collider != null;
  }
}
