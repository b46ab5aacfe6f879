// Stand-in for the NGUI add-on's UICamera (the touch state and the delivery of touch messages to
// the object touched, or to the fall-through object when nothing is) and its RealTime clock.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public class MouseOrTouch
    {
        public Vector2 pos;
        public Vector2 delta;
    }

    // Gets the messages of touches that hit no widget.
    public static GameObject fallThrough;

    // Fingers on the screen; the host keeps it up to date, and the positions in GetTouch.
    public static int touchCount { get; set; }

    static readonly Dictionary<int, MouseOrTouch> touches = new Dictionary<int, MouseOrTouch>();

    public static MouseOrTouch GetTouch(int id, bool createIfMissing = false)
    {
        if (touches.TryGetValue(id, out var touch)) return touch;
        if (!createIfMissing) return null;
        touch = new MouseOrTouch();
        touches[id] = touch;
        return touch;
    }

    // Sends funcName (OnPress with a bool, OnClick with null, OnDrag with a Vector2 delta,
    // OnDragEnd with null, ...) to go, or to fallThrough when go is null, if it is active.
    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (go == null) go = fallThrough;
        if (go != null && go.activeInHierarchy)
            go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
    }
}

public static class RealTime
{
    public static float deltaTime => Time.unscaledDeltaTime;
}
