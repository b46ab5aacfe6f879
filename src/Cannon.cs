/*
 * Cannon map object that, when the player touches it, makes PlayerController fire a shot, recoils
 * the cannon and spawns a short-lived effect. Init undoes what the collision handler changed, so a
 * reused cannon can fire again. UpdateForm picks the cannon mesh by stage and area.
 */
using System.Collections.Generic;
using UnityEngine;
using static StageData;

public class Cannon : MapObject
{
    private List<Mesh> _meshList = new List<Mesh>();

    public override void Init(ObjectData objectData)
    {
        if (_meshList.Count == 0)
        {
            _meshList = new List<Mesh>(Resources.LoadAll<Mesh>("Prefab/Mesh/Cannon"));
        }
        base.Init(objectData);
        // Re-enables the collider that OnCollisionEnterPlayer turns off, so each Init arms exactly
        // one shot.
        GetComponent<Collider>().enabled = true;

        // Removes the TweenPosition that TweenPosition.Begin adds on collision, so the old recoil
        // tween does not move a reused cannon.
        if (GetComponent<TweenPosition>() != null)
        {
            Destroy(GetComponent<TweenPosition>());
        }
    }

    protected override void OnCollisionEnterPlayer(Player player)
    {
        // Disabled first so further contacts during this life cannot shoot again.
        GetComponent<Collider>().enabled = false;

        SingletonMonoBehaviour<PlayerController>.Instance.Shot();

        Vector3 pos = transform.localPosition;
        // Recoil moves the cannon one unit back on local z over 0.05 seconds, following the game's
        // time scale.
        pos.z -= 1.0f;
        TweenPosition tweenPos = TweenPosition.Begin(gameObject, 0.05f, pos);
        tweenPos.ignoreTimeScale = false;
        GameObject effect = Instantiate(Resources.Load("Prefab/Effect/CannonEffect") as GameObject);
        effect.transform.position = transform.position;
        Destroy(effect, 1.0f);
    }

    public override void UpdateForm()
    {
        if (GameCalculator.GetStageNo() == 6)
        {
            transform.GetComponent<MeshFilter>().sharedMesh = Resources.Load<Mesh>("Prefab/Mesh/Cannon/6/main_cannon_14");
            return;
        }

        // Outside play mode Init never ran, so the mesh list is loaded here.
        if (!Application.isPlaying)
        {
            _meshList = new List<Mesh>(Resources.LoadAll<Mesh>("Prefab/Mesh/Cannon"));
        }

        // Area index plus one, so area 2 gives "main_cannon_3"; if no mesh matches, the current
        // mesh stays.
        int no = GameCalculator.GetAreaNo() + 1;
        string name = string.Format("main_cannon_{0}", no);

        if(GameCalculator.GetStageNo() == 5)
        {
            name = "main_cannon";
        }

        foreach (Mesh mesh in _meshList)
        {
            if (mesh.name == name)
            {
                transform.GetComponent<MeshFilter>().sharedMesh = mesh;
            }
        }
    }

    public override MapObjectType GetObjectType()
    {
        return MapObjectType.Cannon;
    }
}
