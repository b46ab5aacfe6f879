/*
 * Owns the game state and the global time scale. Start builds the scene in order: the map and
 * stage data first, then the player, which is handed to PlayerController and CameraController,
 * then map objects, background and help. The opening runs PlayOpening, then OnFinishedOpeningFall,
 * which shakes the camera and, a second later, calls CameraController.MoveStartPoint, which in
 * turn calls StartGame. GameOver or GameClear ends the run through GameEnd, which schedules the
 * move to the Result scene.
 */
using UnityEngine;

public class GameManager : SingletonMonoBehaviour<GameManager>
{
	private GameState _state;
    public GameState State
    {
        get { return _state; }
    }

	private const float PLAYER_SPEED = 7.1f;
	public float PlayerSpeed
	{
		// Example: a stage game speed of 1.5 gives 7.1*1.5=10.65.
		get { return PLAYER_SPEED * GameSpeed; }
	}
	private float _gameSpeed = 1;
	public float GameSpeed
	{
		get { return _gameSpeed; }
	}
	
	void Awake()
    {
        if (this != SingletonMonoBehaviour<GameManager>.Instance)
		{
			Destroy(gameObject);
			return;
		}
		
		// Time stays frozen from here until PlayOpening or StartGame sets the scale back to 1.
		Time.timeScale = 0;
    }
	
	void Start()
	{
		// This has to run first, because the stage data read below is loaded by MapManager.Init.
		SingletonMonoBehaviour<MapManager>.Instance.Init();
	
		GameObject obj = Instantiate(Resources.Load("Prefab/MapObject/Player")) as GameObject;
		obj.SetActive(true);
		
		_gameSpeed = SingletonMonoBehaviour<MapManager>.Instance.StageData.GameSpeed;
		obj.transform.position = SingletonMonoBehaviour<MapManager>.Instance.StageData.SpwanPoint;
		// The spawn height is ignored and the player is put on the ground plane at y 0.
		obj.transform.position = new Vector3(obj.transform.position.x, 0, obj.transform.position.z);
		obj.GetComponent<Player>().Init();
		
		SingletonMonoBehaviour<PlayerController>.Instance.Init(obj);
		
		SingletonMonoBehaviour<CameraController>.Instance.Init(obj.GetComponent<Player>());
		
		SingletonMonoBehaviour<MapManager>.Instance.CreateMapIfNeeded();
		
        SingletonMonoBehaviour<BackgroundManager>.Instance.Init();
		
		SingletonMonoBehaviour<GameUIManager>.Instance.Help.Init();
	}
	
	void OnApplicationPause(bool pauseStatus)
	{
		// Only a running game is paused when the app goes to the background.
		if(pauseStatus && _state == GameState.Playing)
		{
			Pause();
		}
	}

	public void PlayOpening()
	{
		_state = GameState.Opening;
		Time.timeScale = 1;
		SingletonMonoBehaviour<PlayerController>.Instance.Player.ChangeBody(Player.BodyType.OpeningFall);
	}
	
	public void Pause()
	{
		if(_state == GameState.Pause)
		{
			return;
		}
		
		_state = GameState.Pause;
		Time.timeScale = 0;
		SingletonMonoBehaviour<GameUIManager>.Instance.PausePanel.SetActive(true);
		SingletonMonoBehaviour<AdManager>.Instance.UpdatePauseAd(true);
	}
	
	public void Resume()
	{
		_state = GameState.Playing;
		Time.timeScale = 1;
		SingletonMonoBehaviour<GameUIManager>.Instance.PausePanel.SetActive(false);
		SingletonMonoBehaviour<AdManager>.Instance.UpdatePauseAd(false);
	}
	
	public void OnFinishedOpeningFall()
	{
		SingletonMonoBehaviour<CameraController>.Instance.Shake(transform.position.z, 3);
		StartCoroutine(this.DelayMethod(1f, SingletonMonoBehaviour<CameraController>.Instance.MoveStartPoint));
	}
	
	public void StartGame()
	{
		_state = GameState.Playing;
		Time.timeScale = 1;
	}
	
	public void GameOver(bool isCollision)
	{
		// The state check makes repeated calls, for example one on every frame, end the game only
		// once.
		if(_state == GameState.GameOver) return;
		_state = GameState.GameOver;
		
		// When the game ends without a collision (a fall in PlayerController), every map object
		// tween is stopped.
		if(!isCollision)
		{
			SingletonMonoBehaviour<MapManager>.Instance.ObjectPool.StopAllTween();
		}
		SingletonMonoBehaviour<PlayerController>.Instance.Player.ChangeBody(isCollision ? Player.BodyType.CollisionDeath : Player.BodyType.Ending);
		
		GameEnd(false);
	}
	
	public void GameClear()
	{
		if(_state == GameState.GameClear) return;
		_state = GameState.GameClear;
		
		GameEnd(true);
	}
	
	private void GameEnd(bool isClear)
	{
        SingletonMonoBehaviour<BackgroundManager>.Instance.StopAnimation();
		// The score is the progress fraction from 0 to 1, not a percentage.
		SingletonMonoBehaviour<CacheManager>.Instance.Score = SingletonMonoBehaviour<MapManager>.Instance.GetDistancePer();
		SingletonMonoBehaviour<CacheManager>.Instance.IsClear = isClear;
		SingletonMonoBehaviour<GameUIManager>.Instance.PausePanel.SetActive(false);
		SingletonMonoBehaviour<AdManager>.Instance.UpdatePauseAd(false);

		SingletonMonoBehaviour<BGMManager>.Instance.FadeOutBGM (BGMManager.BGM_FADE_SPEED_RATE_IMMEDIATELY);

		// Timeline on game over: the sound plays at once, the result label appears at 1.2 s and
		// the scene changes at 2.7 s. On clear, the sound plays at 2.9 s and the scene changes at
		// 4 s.
		float delay = 1.2f;

		if (isClear)
		{
			delay = 4;

			StartCoroutine(this.DelayMethod (2.9f, () =>
			{
				SingletonMonoBehaviour<SEManager>.Instance.PlaySE ("SE_Clear");
			}));
		}
		else
		{
			SingletonMonoBehaviour<SEManager>.Instance.PlaySE ("SE_GameOver");
            StartCoroutine(this.DelayMethod(delay, () =>
            {
                SingletonMonoBehaviour<GameUIManager>.Instance.ShowResultLabel();
            }));
			
			delay += 1.5f;
		}
		
		StartCoroutine(this.DelayMethod(delay, () =>
		{
			SingletonMonoBehaviour<SceneManager>.Instance.MoveSceneFade("Result");
		}));
	}
}
