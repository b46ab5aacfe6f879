/*
 * In Start, shows the stored high score of the Inspector-set stage number as a percentage on the
 * button's best label.
 */
using UnityEngine;

/// <summary>
/// ステージセレクトボタンの補助クラス
/// </summary>
public class StageSelectButtonAssistant : MonoBehaviour
{
    /// <summary> ロックボタンの画像の名前 </summary>
    const string LOCK_BUTTON_IMAGE_NAME = "main_select_lock";

    /// <summary> ステージ番号 </summary>
    [SerializeField]
    private int _stageNo = 1;
    public int StageNo
    {
        get { return _stageNo; }
    }

    /// <summary> 最高記録テキスト </summary>
    [SerializeField]
    private UILabel _bestLabel;

    /// <summary>
    /// Start前に初期化する
    /// </summary>
	private void Awake()
    {
        bool isUnlocked = true;
        if (!isUnlocked)
        {
            GetComponent<UISprite>().spriteName = LOCK_BUTTON_IMAGE_NAME;
            GetComponent<UIButton>().normalSprite = GetComponent<UISprite>().spriteName;
            GetComponent<UIButton>().enabled = false;
            this.enabled = false;
        }
	}

    /// <summary>
    /// 初回フレーム開始前に初期化する
    /// </summary>
    private void Start()
    {
        // The loaded score is multiplied by 100 and rounded, so a stored 0.456 is shown as "46%".
        int highScore = Mathf.RoundToInt(GameDataManager.Instance.LoadHighScore(_stageNo) * 100f);
        _bestLabel.text = highScore + "%";
    }
}
