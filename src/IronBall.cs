/*
 * Ball on a chain: each frame the chain parts are spread along x between the ball and a fixed
 * pivot and turned to point at their neighbour. Init computes the pivot x and, only the first
 * time, sorts the children into the ball and the chain parts in child order.
 */
using System.Collections.Generic;
using static StageData;
using UnityEngine;

public class IronBall : MapObject
{
    private GameObject _ball;
    private float _posX;
    private List<GameObject> _partsList = new List<GameObject>();

    public override void Init(ObjectData objectData)
    {
        base.Init(objectData);

        // The pivot x is half the inherited _distance.x from the object's position; it is
        // recomputed on every Init.
        _posX = transform.position.x + _distance.x * 0.5f;

        if(_partsList.Count != 0)
        {
            return;
        }

        // A child with a SphereCollider is the ball; every other child is a chain part.
        foreach (Transform child in transform)
        {
            if(child.GetComponent<SphereCollider>() == null)
            {
                _partsList.Add(child.gameObject);
            }
            else
            {
                _ball = child.gameObject;
            }
        }
    }

    protected override void LateUpdate()
    {
        base.LateUpdate();

        GameObject target = _ball;
        for (int i = 0; i < _partsList.Count; i++)
        {
            // Part i sits at fraction (i+1)/N from the ball to the pivot; with four parts, part 0
            // is 25% of the way and the last part is at the pivot.
            float rate = (float)(i + 1) / _partsList.Count;
            // Only x is set; each part's y and z stay as they are.
            _partsList[i].transform.setPositionX(_ball.transform.position.x * (1.0f - rate) + _posX * rate);
            float aim = CommonCalculator.GetAim(_partsList[i].transform.position, target.transform.position);
            aim += 90.0f;
            // Each part faces the previous element, with the ball before part 0, plus 90 degrees.
            _partsList[i].transform.rotation = Quaternion.Euler(0.0f, 0.0f, aim);
            target = _partsList[i];
        }

        float ballAim = CommonCalculator.GetAim(_ball.transform.position, _partsList[0].transform.position);
        _ball.transform.rotation = Quaternion.Euler(0.0f, 0.0f, ballAim + 90.0f);
    }
    public override MapObjectType GetObjectType()
    {
        return MapObjectType.IronBall;
    }

    public override bool CanRideFloor()
    {
        return false;
    }
}
