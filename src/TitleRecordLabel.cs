using UnityEngine;

/// <summary>
/// タイトルの記録ラベル
/// </summary>
public class TitleRecordLabel : MonoBehaviour
{
    /// <summary>
    /// 初回フレーム開始前に初期化する
    /// </summary>
    private void Start()
    {
    }
}
