/*
 * Obstacle that rises two units from its spot and drops back, shaking the camera when it lands.
 * Init builds two chained tweens on first use: the rise tween's finish starts the fall tween, and
 * the fall tween's finish triggers the shake. Each Init re-aims both tweens at the current
 * position and restarts the rise. UpdateForm chooses the mesh by stage, or by area in stage 4.
 */
using System.Collections.Generic;
using UnityEngine;
using static StageData;

public class FallingObstacle : MapObject
{
    private TweenPosition _fallTween;
    private TweenPosition _riseTween;
    private List<Mesh> _meshList = new List<Mesh>();

    public override void Init(ObjectData objectData)
    {
        if (_meshList.Count == 0)
        {
            _meshList = new List<Mesh>(Resources.LoadAll<Mesh>("Prefab/Mesh/FallingObstacle"));
        }

        base.Init(objectData);

        if (_fallTween == null)
        {
            // The fall tween is the TweenPosition already on the object; it must be fetched before
            // AddComponent, or GetComponent could return the new rise tween instead.
            _fallTween = gameObject.GetComponent<TweenPosition>();
            _riseTween = gameObject.AddComponent<TweenPosition>();
            // Timings are divided by GameSpeed only during this one-time setup; at GameSpeed 2 the
            // rise waits 1.3 s and lasts 0.35 s.
            _riseTween.delay = 2.6f / SingletonMonoBehaviour<GameManager>.Instance.GameSpeed;
            _riseTween.duration = 0.7f / SingletonMonoBehaviour<GameManager>.Instance.GameSpeed;
            _fallTween.delay = 0.4f / SingletonMonoBehaviour<GameManager>.Instance.GameSpeed;
            _fallTween.duration = 0.3f / SingletonMonoBehaviour<GameManager>.Instance.GameSpeed;
            _fallTween.ignoreTimeScale = false;
            _riseTween.ignoreTimeScale = false;

            _fallTween.style = UITweener.Style.Once;
            _riseTween.style = UITweener.Style.Once;

            // EventDelegate.Set replaces the handler instead of adding one.
            EventDelegate.Set(_riseTween.onFinished, OnFinishedRise);
            EventDelegate.Set(_fallTween.onFinished, OnFinishedFall);
        }

        Vector3 from = transform.localPosition;
        Vector3 to = from;
        to.y += 2.0f;

        _riseTween.from = from;
        _riseTween.to = to;
        // The fall runs the rise in reverse, from the raised point back to the start.
        _fallTween.from = _riseTween.to;
        _fallTween.to = _riseTween.from;

        // The fall tween stays off until OnFinishedRise enables it.
        _fallTween.enabled = false;
        _riseTween.enabled = true;

        _riseTween.Play();
        // Resetting after Play restarts from the from value, so a reused obstacle replays the
        // whole rise including its delay.
        _riseTween.ResetToBeginning();
    }

    private void OnFinishedRise()
    {
        _fallTween.enabled = true;

        _fallTween.Play();
        _fallTween.ResetToBeginning();
    }

    private void OnFinishedFall()
    {
        // Passes the obstacle's world z position to the camera shake.
        SingletonMonoBehaviour<CameraController>.Instance.Shake(transform.position.z, 1.0f);
    }

    public override MapObjectType GetObjectType()
    {
        return MapObjectType.FallingObstacle;
    }

    public override bool CanRideFloor()
    {
        return false;
    }

    public override void UpdateForm()
    {
        if(GameCalculator.GetStageNo() == 5)
        {
            GetComponent<MeshFilter>().sharedMesh = Resources.Load<Mesh>("Prefab/Mesh/FallingObstacle/5/main_enemy_3");
            return;
        }

        if (GameCalculator.GetStageNo() == 6)
        {
            GetComponent<MeshFilter>().sharedMesh = Resources.Load<Mesh>("Prefab/Mesh/FallingObstacle/6/main_enemy_3");
            return;
        }

        if (!Application.isPlaying)
        {
            _meshList = new List<Mesh>(Resources.LoadAll<Mesh>("Prefab/Mesh/FallingObstacle"));
        }

        // Outside stage 4 the mesh follows the stage number: stage 3 gives "main_enemy_3_3"; in
        // stage 4, area 1 gives "main_enemy_3_2".
        int no = GameCalculator.GetStageNo();
        string name = string.Format("main_enemy_3_{0}", no);

        if(no == 4)
        {
            int areano = GameCalculator.GetAreaNo() + 1;
            name = string.Format("main_enemy_3_{0}", areano);
        }

        foreach (Mesh mesh in _meshList)
        {
            if (mesh.name == name)
            {
                GetComponent<MeshFilter>().sharedMesh = mesh;
            }
        }

        // Only this path turns the obstacle to face -180 degrees on y; the stage 5 and 6 branches
        // return first.
        transform.rotation = Quaternion.Euler(0.0f, -180.0f, 0.0f);
    }
}
