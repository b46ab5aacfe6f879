// Stand-in for the iTween add-on: Hash builds the argument table, ShakePosition adds an iTween
// component that shakes its object for the given time and then puts it back, Stop removes them.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    Vector3 _origin;
    Vector3 _amount;
    float _time = 1f;
    float _elapsed;

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
            table[args[i]] = args[i + 1];
        return table;
    }

    // Keys read: "x", "y", "z" (the greatest offset on each axis) and "time" (seconds, default 1).
    public static void ShakePosition(GameObject target, Hashtable args)
    {
        var shake = target.AddComponent<iTween>();
        shake._origin = target.transform.position;
        shake._amount = new Vector3(Number(args, "x", 0f), Number(args, "y", 0f), Number(args, "z", 0f));
        shake._time = Number(args, "time", 1f);
    }

    public static void Stop(GameObject target)
    {
        foreach (var tween in target.GetComponents<iTween>())
        {
            tween.enabled = false;
            Destroy(tween);
        }
    }

    static float Number(Hashtable args, string key, float fallback) =>
        args != null && args[key] != null ? Convert.ToSingle(args[key]) : fallback;

    // Random offsets within the amount, fading out over the time; then back to the start.
    void Update()
    {
        _elapsed += Time.deltaTime;
        if (_elapsed >= _time)
        {
            transform.position = _origin;
            enabled = false;
            Destroy(this);
            return;
        }
        float fade = 1f - _elapsed / _time;
        transform.position = _origin + new Vector3(
            UnityEngine.Random.Range(-_amount.x, _amount.x) * fade,
            UnityEngine.Random.Range(-_amount.y, _amount.y) * fade,
            UnityEngine.Random.Range(-_amount.z, _amount.z) * fade);
    }
}
