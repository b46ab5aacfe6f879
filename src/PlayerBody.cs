/*
 * Base class for the player's visual bodies. Awake walks the whole child hierarchy and stores
 * limbs found by exact object name. Play and Stop switch the component on and off together with
 * its GameObject. Subclasses override GetBodyType so that Player can file each body under its
 * type.
 */
using UnityEngine;

public class PlayerBody : MonoBehaviour {
	
	// 本体
	protected GameObject _parent;

	// 左脚
	protected GameObject _leftFoot;
	protected GameObject LeftFoot {
		get {
			return _leftFoot;
		}
	}

	// 右脚
	protected GameObject _rightFoot;
	protected GameObject RightFoot {
		get {
			return _rightFoot;
		}
	}

	// 左肘
	protected GameObject _leftElbow;
	protected GameObject LeftElbow {
		get {
			return _leftElbow;
		}
	}

	// 左手
	protected GameObject _leftHand;
	protected GameObject LeftHand {
		get {
			return _leftHand;
		}
	}

	// 右肘
	protected GameObject _rightElbow;
	protected GameObject RightElbow {
		get {
			return _rightElbow;
		}
	}

	// 右手
	protected GameObject _rightHand;
	protected GameObject RightHand {
		get {
			return _rightHand;
		}
	}

	protected virtual void Awake() {
		// Requires the body to sit under a parent object.
		_parent = transform.parent.gameObject;

		foreach ( Transform child in transform )
		{
			SetParts( child.gameObject );
		}
	}

	private void SetParts( GameObject target )
	{
		switch( target.name )
		{
			case "left_foot":
				_leftFoot = target;
				break;
			case "right_foot":
				_rightFoot = target;
				break;
			case "left_elbow":
				_leftElbow = target;
				break;
			case "left_hand":
				_leftHand = target;
				break;
			case "right_elbow":
				_rightElbow = target;
				break;
			case "right_hand":	
				_rightHand = target;
				break;
			default:
				break;
		}

		foreach ( Transform child in target.transform )
		{
			SetParts( child.gameObject );		// 再帰的に末子まで呼んであげる
		}
	}

	public virtual void Play( PlayerBody beforeBody ) {
		enabled = true;
		gameObject.SetActive( true );
	}

	public virtual void Stop() {
		enabled = false;
		gameObject.SetActive( false );
	}

	public virtual Player.BodyType GetBodyType() {
		// Defaults to Run, so a subclass that does not override this shares the Run slot.
		return Player.BodyType.Run;
	}

}
