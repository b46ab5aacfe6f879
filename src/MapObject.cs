/*
 * The base for every object placed on the map. Init sets the pose from stage data, overwrites
 * serialized fields from its JSON, sets up the child shadow when asked and then calls the virtual
 * UpdateForm. Each LateUpdate, while a player exists, starts the one-shot auto move once the
 * object is within _moveRange ahead of the player. It also returns the object to the pool once the
 * player is more than SURVIVAL_RANGE past it, except after a game clear. Collision and trigger
 * callbacks pass only Player-tagged objects on to virtual hooks that subclasses override.
 */
using UnityEngine;

/// <summary>
/// マップ上にあるオブジェクト.
/// </summary>
public class MapObject : MonoBehaviour {

    /// <summary>
    /// 自動で消えることができけ範囲.
    /// </summary>
    public const float SURVIVAL_RANGE = 10;

    /// <summary>
    /// Created only when the auto move starts, and destroyed by Release.
    /// </summary>
    TweenPosition _autoMoveTween;

    /// <summary>
    /// 自動移動するかどうか.
    /// </summary>
    [SerializeField]
    protected bool _isAutoMove;

    /// <summary>
    /// ループ移動するかどうか.
    /// </summary>
    [SerializeField]
    protected bool _isLoopMove;

    /// <summary>
    /// 移動するプレイヤーからの距離.
    /// </summary>
    [SerializeField]
    float _moveRange;

    /// <summary>
    /// 移動にかかる時間.
    /// </summary>
    [SerializeField]
    float _duration;

    /// <summary>
    /// 移動する座標.
    /// </summary>
    [SerializeField]
    protected Vector3 _distance = Vector3.zero;

    /// <summary>
    /// オブジェクトの影.
    /// </summary>
    [SerializeField]
    Shadow _shadow;
    public Shadow Shadow { get { return _shadow; } }


    /// <summary>
    /// MapObjectの初期化.
    /// </summary>
    public virtual void Init(StageData.ObjectData objectData) {
        transform.rotation = objectData.Rotation;
        transform.position = objectData.Position;
        // The JSON overwrites serialized fields on this instance, so values such as _isAutoMove,
        // _distance and subclass fields come from the stage data.
        JsonUtility.FromJsonOverwrite(objectData.jsonData, this);
        if (objectData.HasShadow) {
            SetShadow();
        }
        // Runs last, so form changes see the loaded field values and pose.
        UpdateForm();
    }


    public virtual void Release() {
        if(_autoMoveTween != null) {
            Destroy(_autoMoveTween);
            _autoMoveTween = null;
        }
    }

    private void SetAutoMove() {
        _autoMoveTween = gameObject.AddComponent<TweenPosition>();
        // The start point is taken when the move begins, so the offset is relative to that moment.
        // For example, local (0,0,5) with _distance (2,0,0) ends at (2,0,5).
        _autoMoveTween.from = transform.localPosition;
        _autoMoveTween.to = _autoMoveTween.from + _distance;
        _autoMoveTween.duration = _duration;
        _autoMoveTween.ignoreTimeScale = false;
        _autoMoveTween.animationCurve = AnimationCurve.EaseInOut(0, 0, 1, 1);
        // Loop movement goes back and forth forever, while the other style plays once and stops.
        _autoMoveTween.style = _isLoopMove ? UITweener.Style.PingPong : UITweener.Style.Once;
        _autoMoveTween.enabled = false;
    }

    /// <summary>
    /// オブジェクトから影を生成.
    /// </summary>
    private void SetShadow() {
        // Requires a Shadow somewhere among the object's components or children whenever HasShadow
        // is set.
        _shadow = GetComponentInChildren<Shadow>();
        _shadow.Init();
    }

    protected virtual void LateUpdate() {
        // ゲーム終了
        var player = SingletonMonoBehaviour<PlayerController>.Instance.Player;
        if (player == null) {
            return;
        }

        // 移動
        MoveIfNeeded();

        // クリア
        if (SingletonMonoBehaviour<GameManager>.Instance.State == GameState.GameClear) {
            // After a clear, objects keep moving but are no longer returned to the pool.
            return;
        }

        // プレイヤーと距離がある場合
        if (player.gameObject.transform.position.z - transform.position.z > SURVIVAL_RANGE) {
            // Only z is compared. For example, with the player at z = 25 and the object at z = 14,
            // 11 > 10, so the object is released.
            SingletonMonoBehaviour<MapManager>.Instance.ObjectPool.Release(gameObject);
        }
    }

    /// <summary>
    /// 動くかどうか.
    /// </summary>
    private void MoveIfNeeded() {
        if (!_isAutoMove) {
            return;
        }

        // The move starts once the object is at most _moveRange ahead in z. For example, with
        // range 8, an object at z = 20 and the player at z = 12, the gap is 8, so the move starts.
        if (transform.position.z - SingletonMonoBehaviour<PlayerController>.Instance.Player.transform.position.z > _moveRange) {
            return;
        }

        // Cleared before the tween is built, so the move is set up only once until Init reloads
        // the flag from JSON.
        _isAutoMove = false;
        SetAutoMove();
        _autoMoveTween.enabled = true;
        _autoMoveTween.PlayForward();
        _autoMoveTween.ResetToBeginning();
    }

    protected virtual void OnCollisionEnter(Collision collision) {
        if (collision.gameObject.tag != "Player") {
            return;
        }

        // Only Player-tagged objects reach the hook, which receives that object's Player
        // component.
        OnCollisionEnterPlayer(collision.gameObject.GetComponent<Player>());
    }

    protected virtual void OnTriggerEnter(Collider other) {
        if (other.gameObject.tag != "Player") {
            return;
        }

        OnTriggerEnterPlayer(other.gameObject.GetComponent<Player>());
    }

    protected virtual void OnCollisionEnterPlayer(Player player) {
    }

    protected virtual void OnTriggerEnterPlayer(Player player) {

    }

    protected virtual void OnCollisionStay(Collision collision) {
        if (collision.gameObject.tag != "Player") {
            return;
        }

        OnCollisionStayPlayer(collision.gameObject.GetComponent<Player>());
    }

    protected virtual void OnCollisionStayPlayer(Player player) {
    }


    /// <summary>
    /// オブジェクトの情報取得.
    /// </summary>
    public virtual MapObjectType GetObjectType() {
        return MapObjectType.Floor;
    }

    /// <summary>
    /// 乗れるかどうか.
    /// </summary>
    public virtual bool CanRideFloor() {
        // Floors carry only objects for which this returns true.
        return true;
    }

    /// <summary>
    /// Called at the end of Init. Subclasses swap meshes or turn parts here.
    /// </summary>
    public virtual void UpdateForm() {
    }
}
