/*
 * Player body for a jump. Each Play takes the next pair of Euler angles from a six-entry cycle and
 * runs a flip in two halves. The forward tween turns to the first angle, then the reverse tween
 * starts from the second angle. Update hands the player back to Run only after the reverse half
 * has finished and the player is grounded.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class JumpBody : PlayerBody
{
  private bool _isRotation;

  [SerializeField]
  private TweenRotation _tweenForwardRotation;

  [SerializeField]
  private TweenRotation _tweenReverseRotation;

  /// <summary>
  /// The 0.4 seconds is divided by game speed; a speed of 2 gives 0.2 seconds, split evenly between
  /// the two halves.
  /// </summary>
  public float JUMP_TIME
  {
    get
    {
      return 0.4f / SingletonMonoBehaviour<GameManager>.Instance.GameSpeed;
    }
  }

  /// <summary>
  /// The two angles in each pair differ only by ±180 on one axis, so they describe the same
  /// orientation. Snapping from the end of the forward half to the start of the reverse half
  /// therefore shows no jump.
  /// </summary>
  private static readonly List<List<Vector3>> ROTATION_LIST = new List<List<Vector3>>
  {
    new List<Vector3> { new Vector3(-50, 180, 0), new Vector3(-50, -180, 0) },
    new List<Vector3> { new Vector3(-50, -180, 0), new Vector3(-50, 180, 0) },

    new List<Vector3> { new Vector3(180, 0, 0), new Vector3(-180, 0, 0)},
    new List<Vector3> { new Vector3(-180, 0, 0), new Vector3(180, 0, 0) },

    new List<Vector3> { new Vector3(-50, 0, 180), new Vector3(-50, 0, -180) },
    new List<Vector3> { new Vector3(-50, 0, -180), new Vector3(-50, 0, 180) },
  };
  private int _rotationNo;
  #region 初期化

  protected override void Awake()
  {
    base.Awake();

    // Durations are set once in Awake, so a later change to game speed does not reach these
    // tweens.
    _tweenReverseRotation.duration = JUMP_TIME * 0.5f;
    _tweenForwardRotation.duration = _tweenReverseRotation.duration;
    // Chaining the forward tween's finish to the reverse tween is what makes the two halves run in
    // sequence.
    EventDelegate.Set(_tweenForwardRotation.onFinished, OnFinishedForwardRotation);
    EventDelegate.Set(_tweenReverseRotation.onFinished, OnFinishedReverseRotation);
  }
  #endregion

  private void Update()
  {
    // ちゃんと回転しきってから戻る
    if (!_isRotation && _parent.GetComponent<Player>().IsGrounded())
    {
      SingletonMonoBehaviour<PlayerController>.Instance.Player.ChangeBody(Player.BodyType.Run);
    }
  }

  private void OnFinishedForwardRotation()
  {
    // Snapping to the reverse tween's start makes the second half begin at the orientation where
    // the first half ended.
    transform.localRotation = Quaternion.Euler(_tweenReverseRotation.from);
    _tweenReverseRotation.enabled = true;
    _tweenReverseRotation.ResetToBeginning();
    _tweenReverseRotation.PlayForward();
  }

  private void OnFinishedReverseRotation()
  {
    _isRotation = false;
  }

  public override void Play(PlayerBody beforeBody)
  {
    base.Play(beforeBody);

    // This flag stays true until the reverse half finishes, which holds Update back from returning
    // to Run mid-flip.
    _isRotation = true;
    _tweenForwardRotation.to = ROTATION_LIST[_rotationNo][0];
    _tweenReverseRotation.from = ROTATION_LIST[_rotationNo][1];
    // The index wraps after the sixth entry, so consecutive jumps cycle through all three axes in
    // both directions.
    _rotationNo++;

    if (_rotationNo == ROTATION_LIST.Count)
    {
      _rotationNo = 0;
    }

    // The forward tween's from value is never assigned here; it keeps whatever value is set on the
    // component.
    transform.localRotation = Quaternion.Euler(_tweenForwardRotation.from);
    _tweenForwardRotation.enabled = true;
    _tweenForwardRotation.ResetToBeginning();
    _tweenForwardRotation.PlayForward();
  }

  public override Player.BodyType GetBodyType()
  {
    return Player.BodyType.Jump;
  }
}
