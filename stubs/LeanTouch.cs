// Stand-in for the LeanTouch add-on: a LeanTouch component watches the mouse (one finger) each
// frame and raises OnFingerSwipe when a quick drag is released.
using System;
using UnityEngine;

namespace Lean.Touch
{
    public class LeanFinger
    {
        internal Vector2 StartScreenPosition;
        internal Vector2 ScreenPosition;

        public Vector2 SwipeScreenDelta => ScreenPosition - StartScreenPosition;
    }

    public class LeanTouch : MonoBehaviour
    {
        // A swipe: released after moving at least this many pixels within this many seconds (unscaled).
        const float SwipeThreshold = 50f;
        const float TapThreshold = 0.3f;

        public static event Action<LeanFinger> OnFingerSwipe;

        LeanFinger _finger;
        float _age;

        void Update()
        {
            var mouse = Input.mousePosition;
            var position = new Vector2(mouse.x, mouse.y);
            bool down = Input.GetMouseButton(0);

            if (down && _finger == null)
            {
                _finger = new LeanFinger { StartScreenPosition = position, ScreenPosition = position };
                _age = 0f;
            }
            else if (_finger != null)
            {
                _finger.ScreenPosition = position;
                _age += Time.unscaledDeltaTime;
                if (!down)
                {
                    var finger = _finger;
                    _finger = null;
                    if (_age <= TapThreshold && finger.SwipeScreenDelta.magnitude >= SwipeThreshold)
                        OnFingerSwipe?.Invoke(finger);
                }
            }
        }
    }
}
