/*
 * When a Player-tagged collider enters, plays a break sound, turns on gravity and flings this
 * object's Rigidbody along a direction computed from both positions, with a random spin.
 */
using UnityEngine;

public class CheckerFlagTip : MonoBehaviour
{
  
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag != "Player")
        {
            return;
        }

        SingletonMonoBehaviour<SEManager>.Instance.PlaySE("SE_Break", 0f, 1f, 1f);

        var rb = this.GetComponent<Rigidbody>();

        rb.useGravity = true;

        // プレイヤーから少しずらす
        var dir = CommonCalculator.GetDirection(other.gameObject.transform.position, this.transform.position).normalized;
        dir *= 800;

        // Example: a normalized direction of (1,0,0) becomes (800,0,0), then (800,200,400) before
        // AddForce.
        dir.y += 200;
        dir.z += 400;

        rb.AddForce(dir);

        var torque = 500f;

        rb.AddTorque(new Vector3(Random.Range(-torque, torque),
        Random.Range(-torque, torque), Random.Range(-torque, torque)));


    }
}
