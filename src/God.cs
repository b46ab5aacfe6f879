/*
 * Knocks this object away when a Player-tagged collider enters its trigger. Awake keeps the
 * trigger and disables the solid collider. The hit disables the trigger, re-enables the solid
 * collider after 0.5 seconds, removes TweenPosition, and switches the Rigidbody to non-kinematic
 * so the upward force and spin take effect.
 */
using UnityEngine;

public class God : MonoBehaviour
{
    Collider _trigger;
    Collider _collider;

    void Awake()
    {
        var colliders = this.gameObject.GetComponents<Collider>();

        foreach (var col in colliders)
        {
            // If there are several colliders of one kind, the last one found is kept in the field.
            if (col.isTrigger)
            {
                this._trigger = col;
            }
            else
            {
                this._collider = col;
                this._collider.enabled = false;

            }
        }
    }

    void OnTriggerEnter(Collider other)
    {

        if (other.gameObject.tag != "Player")
        {
            return;
        }


        SingletonMonoBehaviour<SEManager>.Instance.PlaySE("SE_Break", 0f, 1f, 1f);
        SingletonMonoBehaviour<SEManager>.Instance.PlaySE("SE_Break", 0f, 1f, 1f);
        SingletonMonoBehaviour<SEManager>.Instance.PlaySE("SE_Break", 0f, 1f, 1f);

        // With the trigger disabled, OnTriggerEnter cannot fire again, so the launch happens only
        // once.
        this._trigger.enabled = false;

        // 一瞬無敵にする
        this.StartCoroutine(
        	this.DelayMethod(
        		0.5f,
        		() =>
        		{
        			this._collider.enabled = true;
        		}
        	)
        );

        Object.Destroy(this.GetComponent<TweenPosition>());

        var rb = this.GetComponent<Rigidbody>();

        rb.useGravity = true;
        rb.isKinematic = false;

        var dir = Vector3.zero;

        dir.y += 800;
        dir.z += 200;

        rb.AddForce(dir);

        rb.AddTorque(new Vector3(-3000 * 1000, 0, 0));
    }
}
