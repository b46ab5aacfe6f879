/*
 * Spreads the direct children evenly on a circle of _radius around this object's world position.
 * This runs in Awake, on every Inspector change through OnValidate, and from the context menu.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 子要素を円状に配置するクラス
/// </summary>
public class CircleDeployer : MonoBehaviour
{
	/// <summary> 配置する半径 </summary>
	[SerializeField]
	private float _radius;

	/// <summary>
	/// 初期化
	/// </summary>
	private void Awake()
	{
		Deploy();
	}

    /// <summary>
    /// インスペクタのバリューが変更された時点で呼ばれる
    /// </summary>
    private void OnValidate()
    {
        Deploy();
    }

    /// <summary>
    /// 配置処理
    /// </summary>
	[ContextMenu("Deploy")]
	void Deploy()
	{
		List<GameObject> childList = new List<GameObject>();

		// 子要素をListに追加
		foreach(Transform monoTrans in transform)
		{
			childList.Add(monoTrans.gameObject);
		}

		// 名前のabcd順に整列
        childList.Sort((a, b) => string.Compare(a.name, b.name));

        // i番目の子要素に対して
        for (int i = 0; i < childList.Count; i++)
        {
            Vector3 pos = transform.position;
            // Children sorted by name go clockwise from the top: the angle starts at 90° and drops
            // 360/n per child. With 4 children the first sits at (0, r) and the second at (r, 0);
            // with no children the loop does not run.
            float angle = (90.0f - ((360.0f / transform.childCount) * i)) * Mathf.Deg2Rad;
            pos.x +=  _radius * Mathf.Cos(angle);
            pos.y +=  _radius * Mathf.Sin(angle);

            childList[i].transform.position = pos;
        }
	}
}
