/*
 * A floor with a switch child tagged NoRiding, which is looked up once and cached. AdjustSwitch
 * turns the switch toward a direction, then zeroes its x rotation so only yaw and roll remain.
 */
using UnityEngine;

/// <summary>
/// 移動床.
/// </summary>
public class MoveFloor : Floor {

    GameObject _switch;


    protected GameObject GetSwitch() {
        if (_switch != null) {
            return _switch;
        }

        // If several children carry the tag, the last one is kept. If none does, the result is
        // null.
        foreach (Transform child in transform) {
            if (child.gameObject.tag == "NoRiding") {
                _switch = child.gameObject;
            }
        }

        return _switch;
    }

    protected void AdjustSwitch(Vector3 direction) {
        var switchObj = GetSwitch();
        switchObj.transform.LookAt(switchObj.transform.position + direction);
        switchObj.transform.rotation = Quaternion.Euler(0,
            switchObj.transform.rotation.eulerAngles.y,
            switchObj.transform.rotation.eulerAngles.z);
    }
}
