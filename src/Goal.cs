/*
 * A goal that ends the stage when the player enters its trigger. Awake takes the child that has a
 * God component as the clear logo, stops every particle system in its children and hides the logo.
 * On entry it reports the clear, plays the goal sound and switches to the ending camera. After a
 * delay of 1 it shows the logo and starts its tween, and later it starts the particles one after
 * another.
 */
using System.Collections.Generic;
using UnityEngine;

public class Goal : MapObject {

    /// <summary>
    /// クリアの時に出る絵.
    /// </summary>
    GameObject _clearLogo;

    List<ParticleSystem> _particleList;


    private void Awake() {
        foreach (Transform child in transform) {
            // If several children have God, the last one wins. At least one is needed, because the
            // logo is hidden unconditionally below.
            if(child.GetComponent<God>() != null) {
                _clearLogo = child.gameObject;
            }
        }

        _particleList = new List<ParticleSystem>(GetComponentsInChildren<ParticleSystem>());
        foreach (var particle in _particleList) {
            particle.Stop();
        }
        _clearLogo.SetActive(false);
    }

    /// <summary>
    /// ゴールに到着した時.
    /// </summary>
    protected override void OnTriggerEnterPlayer(Player player) {
        SingletonMonoBehaviour<GameManager>.Instance.GameClear();
        SingletonMonoBehaviour<SEManager>.Instance.PlaySE("SE_Goal");
        SingletonMonoBehaviour<CameraController>.Instance.showEndingCamera();
        StartCoroutine(this.DelayMethod(1, () => {
            _clearLogo.SetActive(true);
            _clearLogo.GetComponent<TweenPosition>().enabled = true;
        }));

        // パーティクルを再生
        StartCoroutine(this.DelayMethod(_clearLogo.GetComponent<TweenPosition>().delay + 0.3f, () => {
            for (int cnt = 0; cnt < _particleList.Count; cnt++) {
                // The index is passed as an argument instead of being captured, because a captured
                // for-loop variable would be shared by every callback.
                StartCoroutine(this.DelayMethod(cnt * 0.2f, (no) => {
                    _particleList[no].Play();
                }, cnt));
            }
        }));
    }

    /// <summary>
    /// ゴールの情報取得.
    /// </summary>
    public override MapObjectType GetObjectType() {
        return MapObjectType.Goal;
    }

    /// <summary>
    /// 乗れるかどうか.
    /// </summary>
    public override bool CanRideFloor() {
        // Floors never carry the goal.
        return false;
    }
}
