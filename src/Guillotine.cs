/*
 * Guillotine whose blade child steps through three heights in a loop, Top, Center, Bottom, then
 * back to Top. Each step waits _waitTime and then slides over _moveTime by linear interpolation
 * driven from LateUpdate. SetNextPos advances _positionType and records the start and end heights,
 * so after Init the field holds the current target, not the current height. UpdateForm swaps the
 * blade and frame meshes in stages 5 and 6.
 */
using System.Collections.Generic;
using UnityEngine;

public class Guillotine : MapObject
{
    [SerializeField]
    [Header("ギロチン")]
    private PositionType _positionType;
    [SerializeField]
    private float _moveTime = 0.15f;
    [SerializeField]
    private float _waitTime = 0.4f;

    private float _moveLimit;
    private float _waitLimit;
    private float _startPos;
    private float _endPos;
    private GameObject _blade;
    private const float TOP_POSITION = 1.25f;
    private const float MOVE_DISTANCE = 0.75f;
    
    private enum PositionType
    {
        Top,
        Center,
        Bottom,
    }

    /// <summary>
    /// Heights are 1.25, 0.5 and -0.25, so the Bottom to Top move covers twice the distance in the
    /// same time.
    /// </summary>
    private static readonly Dictionary<PositionType, float> POSITION_DICT = new Dictionary<PositionType, float>()
    {
        {PositionType.Top,    TOP_POSITION},
        {PositionType.Center, TOP_POSITION - MOVE_DISTANCE},
        {PositionType.Bottom, TOP_POSITION - MOVE_DISTANCE * 2},
    };

    public override void Init(StageData.ObjectData objectData)
    {
        base.Init(objectData);

        InitBlade();
        SetNextPos();
    }

    private void InitBlade()
    {
        Transform child = transform.FindChild("Blade");
        _blade = child.gameObject;
        // On a repeat Init the blade is snapped to the target of the last move.
        child.setLocalPositionY(POSITION_DICT[_positionType]);
    }

    private void SetNextPos()
    {
        _waitLimit = _waitTime;
        _moveLimit = _moveTime;

        if(_positionType == PositionType.Top)
        {
            _positionType = PositionType.Center;
        }
        else if(_positionType == PositionType.Center)
        {
            _positionType = PositionType.Bottom;
        }
        else if(_positionType == PositionType.Bottom)
        {
            _positionType = PositionType.Top;
        }

        // The start is read from the blade's actual position rather than the table.
        _startPos = _blade.transform.localPosition.y;
        _endPos = POSITION_DICT[_positionType];
    }

    protected override void LateUpdate()
    {
        base.LateUpdate();

        // The frame in which the wait runs out still returns, so movement begins on the next
        // frame.
        if(_waitLimit > 0.0f)
        {
            _waitLimit -= Time.deltaTime;
            return;
        }

        _moveLimit = Mathf.Max(_moveLimit - Time.deltaTime, 0.0f);

        // t falls from 1 to 0, moving the blade from start to end; with _moveTime 0.15, after 0.05
        // s going Top to Center, t is about 0.667 and the height is 1.25*0.667 + 0.5*0.333, about
        // 1.0.
        float t = _moveLimit / _moveTime;
        _blade.transform.setLocalPositionY(_startPos * t + _endPos * (1.0f - t));

        // Mathf.Max clamps to exactly zero, so this equality test is reached.
        if(_moveLimit == 0.0f)
        {
            SetNextPos();
        }
    }

    public override void UpdateForm()
    {
        // Other stages keep the prefab's meshes.
        if (GameCalculator.GetStageNo() == 5)
        {
            transform.FindChild("Blade").GetComponent<MeshFilter>().sharedMesh = Resources.Load<Mesh>("Prefab/Mesh/Guillotine/5/main_guillotine_a");
            transform.FindChild("main_guillotine_b").GetComponent<MeshFilter>().sharedMesh = Resources.Load<Mesh>("Prefab/Mesh/Guillotine/5/main_guillotine_b");
        }
        else if (GameCalculator.GetStageNo() == 6)
        {
            transform.FindChild("Blade").GetComponent<MeshFilter>().sharedMesh = Resources.Load<Mesh>("Prefab/Mesh/Guillotine/6/main_guillotin_a");
            transform.FindChild("main_guillotine_b").GetComponent<MeshFilter>().sharedMesh = Resources.Load<Mesh>("Prefab/Mesh/Guillotine/6/main_guillotin_b");
        }
    }

    public override MapObjectType GetObjectType()
    {
        return MapObjectType.Guillotine;
    }
}
