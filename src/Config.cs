/*
 * Holds shared constants and builds share text: the message for a share location is filled from
 * CacheManager's current stage and score for clear and miss, then the common hashtags and store
 * link are appended. It also maps stage numbers to leaderboard keys and tests the system language.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 複数のスクリプトから参照される定数値をまとめた静的クラスです。
/// </summary>

public static class Config
{
	#region Flurry 定数

	/// <summary>
	/// ゲームスタートのキー
	/// </summary>
	public const string FLURRY_GAME_START_KEY = "T_GAME_START";

	/// <summary>
	/// レベルごとのゲームスタートのキーフォーマット
	/// </summary>
	public const string FLURRY_GAME_START_LEVEL_KEY = "T_GAME_START:Lv{0}";

	/// <summary>
	/// プレイ回数計測のキー
	/// </summary>
	public const string FLURRY_PLAY_COUNT_KEY_FORMAT = "PLAY_COUNT:{0}";

	#endregion

	#region URL 定数

	/// <summary>
	/// ゲームのストアURL
	/// </summary>
	public const string STORE_URL = "https://goo.gl/HdXGz2";

	/// <summary>
	/// vineのURL
	/// </summary>
	private const string VINE_URL = "";
	#endregion

	#region ShareLocation 定数

	/// <summary>
	/// 日本語のシェアメッセージフォーマット
	/// </summary>
	private static readonly Dictionary<ShareLocation, string> JAPANESE_SHARE_MESSAGE_FORMAT_DICT = new Dictionary<ShareLocation, string>()
	{
		{ ShareLocation.Title,  "駆けろ！マジ無理ゴーカート！！\n" },
		{ ShareLocation.Result, string.Empty },
		{ ShareLocation.Clear,  "【{0} {1}％】\n天才ここにあらわる！\n" },
		{ ShareLocation.Miss,   "【{0} {1}％】\n誰がクリアできんねん！！\n" },
	};

	/// <summary>
	/// 共通のハッシュタグ
	/// </summary>
	private const string TAG = "#マジ無理ゴーカート#ゴールした奴マジ天才！\n";

	#endregion

	#region ランキング 定数

	/// <summary>
	/// iosランキング用キーフォーマット
	/// </summary>
	private const string IOS_RANKING_KEY_FORMAT = "bestscore_impossiblekart{0}";

	/// <summary>
	/// androidランキング用キーフォーマット
	/// </summary>
	private static readonly List<string> ANDROID_RANKING_KEY_LIST = new List<string>
	{
		"YOUR_LEADERBOARD_ID_1",
		"YOUR_LEADERBOARD_ID_2",
		"YOUR_LEADERBOARD_ID_3",
		"YOUR_LEADERBOARD_ID_4",
		"YOUR_LEADERBOARD_ID_5",
		"YOUR_LEADERBOARD_ID_6",
	};

	#endregion

	#region シェアテキスト作成メソッド

	/// <summary>
	/// シェアで用いるテキストフォーマットを取得する
	/// </summary>
	/// <param name="location">シェアするシーンの位置</param>
	public static string GetShareTextFormat(ShareLocation location)
	{
		// Every ShareLocation passed in must have an entry in the dictionary, or the indexer
		// throws KeyNotFoundException.
		string text = JAPANESE_SHARE_MESSAGE_FORMAT_DICT [location];

		// ステージごとの無理フォーマット
		Dictionary<int, string> stageMuriFormatDict = new Dictionary<int, string>
		{
			{ 1, "めちゃ無理！" },
			{ 2, "まじ無理！" },
			{ 3, "鬼無理！" },
			{ 4, "宇宙神" },
			{ 5, "時空神" },
			{ 6, "創造神" },
		};

		// For Clear and Miss the stage must be 1 to 6, since the label lookup throws otherwise.
		int stageNo = CacheManager.Instance.StageNo;
		// Score is treated as a fraction and shown as a whole percent: 0.734 becomes 73.
		int bestScoreInt = Mathf.RoundToInt (CacheManager.Instance.Score * 100.0f);

		// クリアかミスの場合に点数を埋め込む
		if (location == ShareLocation.Clear) {
			text = string.Format (text, stageMuriFormatDict [stageNo], bestScoreInt);
		} else if (location == ShareLocation.Miss) {
			text = string.Format (text, stageMuriFormatDict [stageNo], bestScoreInt);
		}

		// For Result the format is empty, so the text is only the hashtags and the link.
		return text + Config.TAG + STORE_URL;
	}

	#endregion

	#region ランキングキー取得メソッド

	/// <summary>
	/// ランキングキーを取得する
	/// </summary>
	/// <returns>ランキングキー</returns>
	/// <param name="stageNo">ステージ番号</param>
	public static string GetRankingKey (int stageNo)
	{
		// Stage numbers are 1-based: stage 1 reads index 0, and anything outside 1 to 6 throws
		// ArgumentOutOfRangeException.
		return ANDROID_RANKING_KEY_LIST [stageNo - 1];
	}
	#endregion

	#region 言語取得メソッド

	/// <summary>
	/// 日本語であればtrueをそれ以外はfalseを返す
	/// </summary>
	public static bool IsJapanese ()
	{
		// True only when Unity reports Japanese as the system language; every other language gives
		// false.
		return Application.systemLanguage == SystemLanguage.Japanese;
	}

	#endregion
}
