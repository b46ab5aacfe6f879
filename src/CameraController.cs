/*
 * Drives the game camera, which sits under a parent object that is turned to face backwards on
 * Awake. Until MoveStartPoint runs, the state is LookAtPlayer, the enum's zero value, so the
 * camera only turns toward the player. MoveStartPoint tweens the camera into the chase pose.
 * OnFinishedMoveStartPoint then switches to ChasePlayer and starts the game, and from then on
 * LateUpdate sets the camera's local position from the player's position. Shake moves the parent
 * rather than the camera, so a shake adds to the chase position instead of being overwritten by
 * it. The ending sequence briefly moves the camera under the player's ending camera.
 */
using UnityEngine;
using System.Collections;

public class CameraController : SingletonMonoBehaviour<CameraController>
{
    private Player _player;
    private GameObject _parent;
		
	private State _state;
	
	/// <summary>
	/// Chase offset from the player: y becomes the camera height, z is added to the player's z, and
	/// x is unused.
	/// </summary>
	private static readonly Vector3 DISTANCE = new Vector3(0f, 3.4f, -3.07f);
	private static readonly Vector3 INITIAL_POSITION = new Vector3(0f, 1.7f, -4f);
	private const float ANGLE_X = 39.9f;
	private float _angleX;

	private const float CHASE_RATE_X = 0.5f;
	
	public const float SHAKE_TIME = 0.5f;
	private bool _isShaking;
	
	void Awake()
	{
        if (this != SingletonMonoBehaviour<CameraController>.Instance)
		{
			Destroy(gameObject);
			return;
		}
		
        _parent = transform.parent.gameObject;
        _parent.transform.rotation = Quaternion.Euler(0, 180, 0);

        transform.localPosition = INITIAL_POSITION;
	}

    public void Init(Player player)
    {
        _player = player;
    }

	void LateUpdate()
	{
		// In Rotate and EndingRotation neither branch runs, so only the tweens move the camera.
		if(_player == null || _state == State.EndingRotation)
		{
			return;
		}

		if(_state == State.ChasePlayer)
		{
			ChasePlayer();
		}
		else if(_state == State.LookAtPlayer)
		{
			transform.LookAt(_player.Position);
		}
	}

	private void ChasePlayer()
	{
		// While a shake runs, iTween owns the parent's position, so the parent is recentred only
		// when no shake is active.
		if(!_isShaking)
		{
			transform.parent.position = Vector3.zero;
		}
		transform.rotationX(ANGLE_X);
		
		// Example: player at (2, 0.5, 10) gives x 2*0.5=1, y 3.4, z 10-3.07=6.93, so the camera
		// sits at (1, 3.4, 6.93).
		Vector3 currentPosition = _player.Position;
		currentPosition.y = DISTANCE.y;

		currentPosition.x *= CHASE_RATE_X;
		currentPosition.z += DISTANCE.z;

		if(SingletonMonoBehaviour<GameManager>.Instance.State == GameState.GameOver)
		{
			// After game over the z can only stay the same or go down, so the camera never moves
			// on past the point where the player died.
			currentPosition.z = Mathf.Min(currentPosition.z, transform.localPosition.z);
		}
		if(SingletonMonoBehaviour<GameManager>.Instance.State == GameState.GameClear)
		{
			// On clear the camera stops 5 units past the goal; with the goal at z 500 it goes no
			// further than 505.
			currentPosition.z = Mathf.Min(SingletonMonoBehaviour<MapManager>.Instance.StageData.GoalPoint.z + 5f, currentPosition.z);
		}

		transform.localPosition = currentPosition;
	}
	
	public void Shake(float hypocenter, float intensity)
	{
		if(_player == null)
		{
			return;
		}
		
		_isShaking = true;

		// Intensity falls by 0.5 per unit of distance from the player. Example: intensity 3 at
		// distance 0 gives 4, then 0.8, which is a shake of 0.08 on x and 0.8 on y. At distance 10
		// the value is 3+1-5=-1, so no shake is started.
		float distance = Mathf.Abs(hypocenter - _player.Position.z);
		intensity = intensity + (1 - distance * 0.5f);

		if(intensity <= 0) return;
		intensity *= 0.2f;
		
		transform.parent.position = Vector3.zero;
		iTween.Stop(transform.parent.gameObject);
		iTween.ShakePosition(transform.parent.gameObject, iTween.Hash("x", intensity * 0.1f, "y", intensity, "time", SHAKE_TIME));
		// Cancelling the pending call means overlapping shakes keep the flag set until the last
		// one ends, and the extra 0.05 s lets iTween finish first.
		CancelInvoke("FinishShake");
		Invoke("FinishShake", SHAKE_TIME + 0.05f);
	}
	
	private void FinishShake()
	{
		_isShaking = false;
	}

	public void MoveStartPoint()
	{
		_angleX = transform.rotation.eulerAngles.x;
		
		_state = State.Rotate;
		
		float duration = 0.5f;

		TweenRotation.Begin(_parent, duration, Quaternion.identity);
		TweenPosition.Begin(gameObject, duration, DISTANCE);
		TweenRotation.Begin(gameObject, duration, Quaternion.Euler(ANGLE_X, 0f, 0f));
		
		// The state stays Rotate for the half-second tween plus another half second, then chasing
		// begins.
		StartCoroutine(this.DelayMethod(duration + 0.5f, OnFinishedMoveStartPoint));
		
		// Stage number 6 pushes the background tween's end point 200 units further along x; the +=
		// adds to it again on each call.
		if(SingletonMonoBehaviour<CacheManager>.Instance.StageNo == 6)
		{
			SingletonMonoBehaviour<BackgroundManager>.Instance.InitialDynamicBackTween.to += new Vector3(200, 0, 0);
		}
		SingletonMonoBehaviour<BackgroundManager>.Instance.InitialDynamicBackTween.duration = duration;
		SingletonMonoBehaviour<BackgroundManager>.Instance.InitialDynamicBackTween.enabled = true;
		SingletonMonoBehaviour<BackgroundManager>.Instance.InitialDynamicBackTween.PlayForward();
	}
	
	private void OnFinishedMoveStartPoint()
	{
		SingletonMonoBehaviour<BackgroundManager>.Instance.ShowDynamicBack();
		StartCoroutine(this.DelayMethod(0.1f, () =>
		{
			_player.ChangeBody(Player.BodyType.Run);
			_player.transform.setLocalPositionY (0);
			SingletonMonoBehaviour<GameManager>.Instance.StartGame();
		}));
		// Chasing starts at once, while GameManager.StartGame comes 0.1 s later with the body
		// change.
		_state = State.ChasePlayer;
	}

	private enum State
	{
		LookAtPlayer,
		Rotate,
		ChasePlayer,
		EndingRotation,
	}

	public void showEndingCamera()
	{
		_state = State.EndingRotation;
		
		// At a quarter time scale, the scaled 0.5 s wait in finishEndingCamera lasts two real
		// seconds.
		Time.timeScale = 0.25f;

		gameObject.transform.parent = _player.getEndingCamera().transform;
		
		TweenRotation.Begin(_player.getEndingCamera(), 2, Quaternion.Euler(new Vector3(0, 359, 0)));

		StartCoroutine(finishEndingCamera());
	}

	private IEnumerator finishEndingCamera()
	{
		yield return new WaitForSeconds(0.5f);

		Time.timeScale = 1f;

		// The camera goes back under its own parent, then tweens to a fixed local pose for the
		// ending.
		gameObject.transform.parent = _parent.transform;

		StartCoroutine(showEndingAnimation());

		TweenPosition.Begin(gameObject, 0.5f, new Vector3(0.1f,3.5f,774));
		TweenRotation.Begin(gameObject, 0.5f, Quaternion.Euler(new Vector3(18, -1, 0)));
	}

	private IEnumerator showEndingAnimation()
	{
		yield return new WaitForSeconds(0.25f);
        SingletonMonoBehaviour<PlayerController>.Instance.stop();
	}
}
