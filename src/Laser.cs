/*
 * Laser between two posts, drawn with a VolumetricLineBehavior whose BoxCollider spans the posts.
 * Init places and shows the posts from serialized settings, then fits the line and collider to
 * them. When the player comes within _switchDistance on z, LateUpdate turns the beam on or off
 * once, as _switchType says. UpdateForm swaps post meshes in stages 5 and 6.
 */
using UnityEngine;
using static StageData;
using VolumetricLines;

public class Laser : MapObject
{
    private VolumetricLineBehavior _lineRenderer;
    private GameObject _leftPile;
    private GameObject _rightPile;
    [SerializeField]
    [Header("レーザー")]
    private SwitchType _switchType;
    [SerializeField]
    [EnumFlags]
    private ValidPile _validPile = ValidPile.Left | ValidPile.Right;
    [SerializeField]
    private float _leftPilePos = -0.85f;
    [SerializeField]
    private float _rightPilePos = 0.85f;
    [SerializeField]
    private bool _isIrradiation = true;
    [SerializeField]
    private bool _existLaserCollision = true;
    [SerializeField]
    private float _switchDistance = 8.0f;
    [SerializeField]
    private Color _color = new Color(255.0f / 255.0f, 65.0f / 255.0f, 0.0f / 255.0f);

    private enum SwitchType
    {
        None,
        On,
        Off,
    }
    [System.Flags]
    private enum ValidPile
    {
        Left = 1 << 0,
        Right = 1 << 1,
    }

    public override void Init(ObjectData objectData)
    {
        base.Init(objectData);

        InitPileAndLine();

        _lineRenderer.gameObject.SetActive(_isIrradiation);
        _lineRenderer.gameObject.GetComponent<Collider>().enabled = _existLaserCollision;
    }

    private void InitPileAndLine()
    {
        if (_lineRenderer == null)
        {
            // Parts are looked up once and then reused on later Inits.
            _lineRenderer = GetComponentInChildren<VolumetricLineBehavior>();
            _leftPile = transform.FindChild("Left").gameObject;
            _rightPile = transform.FindChild("Right").gameObject;
        }

        _leftPile.transform.setLocalPositionX(_leftPilePos);
        _rightPile.transform.setLocalPositionX(_rightPilePos);

        _leftPile.SetActive((_validPile & ValidPile.Left) != 0);
        _rightPile.SetActive((_validPile & ValidPile.Right) != 0);

        _lineRenderer.LineColor = _color;
        _lineRenderer.StartPos = _leftPile.transform.localPosition;
        _lineRenderer.EndPos = _rightPile.transform.localPosition;

        BoxCollider col = _lineRenderer.GetComponent<BoxCollider>();
        // With the default posts at -0.85 and 0.85, the box is centred at x 0 and 1.7 wide,
        // sitting 0.25 below the line.
        col.center = new Vector3 ((_rightPilePos + _leftPilePos) * 0.5f, -0.25f, 0.0f);
        col.size = new Vector3(Mathf.Abs(_rightPilePos) + Mathf.Abs(_leftPilePos), 0.5f, 0.5f);
    }

    protected override void LateUpdate()
    {
        base.LateUpdate();

        Player player = SingletonMonoBehaviour<PlayerController>.Instance.Player;

        if (player == null || _switchType == SwitchType.None)
        {
            return;
        }

        // Checked after the null test; a player level with or past the laser on z also counts as
        // within range.
        if((transform.position.z - player.transform.position.z) > _switchDistance)
        {
            return;
        }

        _lineRenderer.gameObject.SetActive(_switchType == SwitchType.On);

        // Clearing the type makes the switch happen only once; Init does not restore it.
        _switchType = SwitchType.None;
    }

    public override void UpdateForm()
    {
        if (GameCalculator.GetStageNo() == 5)
        {
            // Both posts get the same mesh; other stages keep the prefab's meshes.
            transform.FindChild("Left").GetComponent<MeshFilter>().sharedMesh = Resources.Load<Mesh>("Prefab/Mesh/Laser/5/main_laser");
            transform.FindChild("Right").GetComponent<MeshFilter>().sharedMesh = Resources.Load<Mesh>("Prefab/Mesh/Laser/5/main_laser");
        }
        else if (GameCalculator.GetStageNo() == 6)
        {
            transform.FindChild("Left").GetComponent<MeshFilter>().sharedMesh = Resources.Load<Mesh>("Prefab/Mesh/Laser/6/main_laser");
            transform.FindChild("Right").GetComponent<MeshFilter>().sharedMesh = Resources.Load<Mesh>("Prefab/Mesh/Laser/6/main_laser");
        }
    }

    public override MapObjectType GetObjectType()
    {
        return MapObjectType.Laser;
    }
}
