/*
 * Controls the player object. Init tags it, collects each child PlayerBody into a dictionary keyed
 * by body type, hides each one and swaps meshes for stages 4 to 6. ChangeBody shows one body at a
 * time and passes the previous body to the next one. Ground checks and obstacle collisions act
 * only while the game state is Playing.
 */
using UnityEngine;
using System.Collections.Generic;

public class Player : MonoBehaviour {
	
	private Rigidbody _rigidbody;
	public Rigidbody Rigidbody {
		get {
			return _rigidbody;
		}
	}

	[SerializeField]
	private GameObject endingCamera;

	public GameObject getEndingCamera()
	{
		return endingCamera;
	}

	/**
	 * bodyTypeごとの見た目
	 */
	public enum BodyType {
		None,
		Run,
		Jump,
		OpeningFall,
		CollisionDeath,
		FallDeath,
		Fly,
		Ending
	};
	private Dictionary<BodyType, PlayerBody> _bodyDict = new Dictionary<BodyType, PlayerBody>();
	private BodyType _currentBodyType;

	[SerializeField]
	private Vector3 _isGroundedPosition = new Vector3 ( 0f, -0.3f, 0f );
	[SerializeField]
	private Vector3 _isGroundedBox = new Vector3 ( 0.2f, 1.3f, 1.1f );

	/**
	 * プレイヤー の位置情報
	 */
	public Vector3 Position {
		get {
			Vector3 position = transform.position;
			if ( _currentBodyType == BodyType.CollisionDeath )
			{
				// During a collision death, the position of that body is reported instead of the
				// root's.
				position = _bodyDict [ BodyType.CollisionDeath ].gameObject.transform.position; 
			}
			return position;
		}
	}

	public void Init() {
		_rigidbody = GetComponent<Rigidbody>();
		gameObject.tag = "Player";
		gameObject.layer = LayerNo.PLAYER;

		_bodyDict = new Dictionary<BodyType, PlayerBody> ();

		foreach (Transform child in transform)
		{
			var body = child.GetComponent<PlayerBody> ();
			if (body) {
				// Bodies that share a type overwrite each other, so the last child wins.
				_bodyDict [body.GetBodyType ()] = body;
				body.Stop ();

				// ステージ毎にプレイヤーのテクスチャを変更
				if(CacheManager.Instance.StageNo == 4) 
				{
					ChangeMesh(child, "Prefab/Mesh/Player/Space");
				}
				else if(CacheManager.Instance.StageNo == 5) 
				{
					ChangeMesh(child, "Prefab/Mesh/Player/Clock");
				}
				else if(CacheManager.Instance.StageNo == 6)
				{
					ChangeMesh(child, "Prefab/Mesh/Player/Magma");
				}
			}
		}

		_currentBodyType = BodyType.None;
	}



	/* メッシュ変更メソッド */
	void ChangeMesh(Transform body, string directoryPath)
	{
		// 子オブジェクト分まわす
		foreach(Transform child in body)
		{
			ChangeMesh(child, directoryPath);	
		}

		if(body.GetComponent<MeshFilter>() == null)return;

		/* Mesh変更 */
		string meshPath = directoryPath + "/" + body.GetComponent<MeshFilter>().mesh.name.Replace(" Instance", string.Empty);
		body.GetComponent<MeshFilter>().mesh = Resources.Load(meshPath)as Mesh;
	}


	/**
	 * プレイヤーの見た目を変更
	 */
	public void ChangeBody( BodyType bodyType ) {
		if (_currentBodyType == bodyType)
		{
			return;
		}

		if ( _currentBodyType == BodyType.None )
		{
			// The first body shown has no predecessor, so null is passed.
			_bodyDict [ bodyType ].Play( null );
		}
		else
		{
			_bodyDict[ bodyType ].Play ( _bodyDict [ _currentBodyType ] );
			_bodyDict [ _currentBodyType ].Stop ();
		}

		_currentBodyType = bodyType;
	}

	/**
	 * 接地しているか
	 */
	public bool IsGrounded( float x ) {
		if ( GameManager.Instance.State != GameState.Playing )
		{
			return false;
		}

		Vector3 pos = transform.position;
		pos.x = x;
		pos += _isGroundedPosition;

		// Everything except the player layer counts as ground.
		return Physics.CheckBox ( pos, _isGroundedBox, Quaternion.identity, ~LayerMaskNo.PLAYER );
	}

	/**
	 * 接地しているか
	 */
	public bool IsGrounded() {
		return IsGrounded ( transform.position.x );
	}

	// 衝突イベント
	void OnCollisionEnter( Collision collision ) { 
		if ( GameManager.Instance.State != GameState.Playing ) return;

		if ( collision.gameObject.tag == "Obstacle" ) 
		{
			SEManager.Instance.PlaySE ( "SE_Break" );
			GameManager.Instance.GameOver ( true );

			GameObject effect=Instantiate(Resources.Load("Prefab/Effect/CollisionEffect"))as GameObject;
			effect.transform.position=transform.position;
		}
	}

}
