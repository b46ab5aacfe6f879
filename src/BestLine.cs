/*
 * Plays the SE_Best sound once, on the first trigger entry by an object tagged Player; every later
 * entry is ignored for the rest of this component's lifetime.
 */
using UnityEngine;

public class BestLine : MonoBehaviour
{
    private bool _needToPlaySE = true;

    private void OnTriggerEnter(Collider other)
    {
        if (this._needToPlaySE == false)
        {
            return;
        }

        if (other.gameObject.tag != "Player")
        {
            return;
        }

        // ここに来たら鳴らない
        this._needToPlaySE = false;
        SingletonMonoBehaviour<SEManager>.Instance.PlaySE("SE_Best", 0f, 1f, 1f);
    }
}
