/*
 * Running body that replays the engine sound every 0.2 seconds while active and fades it out after
 * the game is cleared.
 */
using UnityEngine;

public class RunBody : PlayerBody {

	// run は基本動作で、ほとんど動的なアニメーションが無い。
	// 効果音だけ鳴らしておく

	private const float SE_SPAN = 0.2f;
	private float _seLimit = SE_SPAN;
	private string seName = "SE_Engine_Loop";
	private float _volume = 1.0f;

	private void Update() {
		_seLimit -= Time.deltaTime;
		if ( _seLimit > 0 )
		{
			return;
		}

		_seLimit = SE_SPAN;

		SEManager.Instance.PlaySE ( seName, 0f, 1f, _volume );
		if ( GameManager.Instance.State == GameState.GameClear )
		{
			// Each replay after clearing drops the volume by 0.075, so it reaches zero after 14
			// replays, about 2.8 seconds.
			_volume = Mathf.Max ( 0f, _volume - ( 1.5f / 20f ) );
		}
	}

	// 有効になった瞬間に呼ばれるので、効果音のループを再生する
	public override void Play( PlayerBody beforeBody ) {
		base.Play( beforeBody );
		_seLimit = SE_SPAN;
	}

	private void Start() {
		// Starts the in-game music at once, with no fade.
		BGMManager.Instance.PlayBGM( "BGM_InGame", BGMManager.BGM_FADE_SPEED_RATE_IMMEDIATELY );
	}

	public override Player.BodyType GetBodyType() {
		return Player.BodyType.Run;
	}

}
