/*
 * Keeps the player's vertical velocity and a per-frame outside force that other code can write.
 * Jump and Shot start an upward move only when the player is not already rising. Update moves the
 * player through PlayerPositionCalculator only while time runs, the state is Playing or GameClear,
 * and the ending has not begun; a drop below y 0 ends the game. stop begins the ending turn and
 * body change.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class PlayerController : SingletonMonoBehaviour<PlayerController>
{
    [SerializeField]
    private Player _player;
    public Player Player
    {
        get { return _player; }
    }
    
    public float VelocityY;
    public Vector3 OutsideForce = Vector3.zero;
    public float GRAVITY
    {
        // Gravity grows with the square of game speed and jump velocity grows linearly; at speed 2
        // they are -188 and 25.
        get { return -47 * Mathf.Pow(SingletonMonoBehaviour<GameManager>.Instance.GameSpeed, 2); }
    }
    public float JUMP_VELOCITY
    {
        get { return 12.5f * SingletonMonoBehaviour<GameManager>.Instance.GameSpeed; }
    }
	
	public bool IsControlling;

	/// <summary>
	/// Only these states let Update move the player.
	/// </summary>
	private static readonly List<GameState> _enabledStateList = new List<GameState>()
	{
		GameState.Playing,
		GameState.GameClear
	};

    void Awake()
    {
        if (this != SingletonMonoBehaviour<PlayerController>.Instance)
        {
            Destroy(gameObject);
            return;
        }
    }

    public void Init(GameObject player)
    {
        _player = player.GetComponent<Player>();
    }

    public void Jump()
    {
        // A new jump is refused while the velocity is still upward.
        if(VelocityY > 0) return;

		SingletonMonoBehaviour<SEManager>.Instance.PlaySE("SE_Jump");
        VelocityY = JUMP_VELOCITY;
		
        Vector3 position = _player.transform.position;
        // The player is put back on the ground plane before the upward velocity starts.
        position.y = 0;
        _player.Rigidbody.MovePosition(position);
		
        _player.ChangeBody(Player.BodyType.Jump);
    }

    public void Shot()
    {
        if(VelocityY > 0) return;
        SingletonMonoBehaviour<SEManager>.Instance.PlaySE("SE_Launch");
        // At game speed 1 this is 12.5*1.9=23.75, about twice a normal jump.
        VelocityY = JUMP_VELOCITY * 1.9f;
		
        Vector3 position = _player.transform.position;
        position.y = 0;
        _player.Rigidbody.MovePosition(position);

        _player.ChangeBody(Player.BodyType.Fly);
		
		SingletonMonoBehaviour<CameraController>.Instance.Shake(_player.transform.position.z, 3);
    }

	void Update()
	{
		if(_player == null || Time.timeScale == 0 || !_enabledStateList.Contains(SingletonMonoBehaviour<GameManager>.Instance.State) || ending) return;
		
		_player.transform.position = PlayerPositionCalculator.Calc(_player);
		
		// The outside force is cleared after each position update, so a value set between frames
		// counts for only one update.
		OutsideForce = new Vector3(0,0,0);
		
		if(_player.transform.position.y < 0)
		{
			// Passing false makes GameManager treat this as a fall, not a collision.
			SingletonMonoBehaviour<GameManager>.Instance.GameOver(false);
		}
	}

	/// <summary>
	/// Set by stop, this halts Update's movement for good.
	/// </summary>
	bool ending;

	public void stop()
	{
		ending = true;

		TweenRotation.Begin(_player.gameObject, 0.35f ,Quaternion.Euler(new Vector3(0, 115, 0)));
		StartCoroutine(changePlayerBody());
	}

	private IEnumerator changePlayerBody()
	{
		// The body changes 0.25 s into the 0.35 s turn started by stop.
		yield return new WaitForSeconds(0.25f);
		
		_player.ChangeBody(Player.BodyType.Ending);
	}
}
