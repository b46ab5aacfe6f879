/*
 * Counts _lifeTime down each frame and destroys its own GameObject once the remainder reaches zero
 * or below.
 */
using UnityEngine;

public class DelayDestroy : MonoBehaviour
{
    //======================================================================

    [SerializeField]
    private float _lifeTime;
    [SerializeField]
    private bool _isIgnoreTimeScale;

    //======================================================================

    private void Update ()
    {
        if (_isIgnoreTimeScale) {

            // Unscaled time keeps the countdown running even while Time.timeScale is zero.
            _lifeTime -= Time.unscaledDeltaTime;

        } else {

            _lifeTime -= Time.deltaTime;

        }

        // A zero or negative inspector value destroys the object on its first Update.
        if (_lifeTime <= 0) {

            Destroy(gameObject);

        }
    }

    //======================================================================
}
