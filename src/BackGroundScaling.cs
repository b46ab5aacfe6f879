/*
 * Enlarges the background once in Awake, multiplying its scale by one plus a screen-size rate from
 * ValueData.
 */
using UnityEngine;

public class BackGroundScaling : MonoBehaviour
{
    void Awake()
    {
        Vector3 scale = this.transform.localScale * (1 + ValueData.GetScreenSizeRateDistance(ValueData.SCREEN_SIZE_640_1136));
        this.transform.localScale = scale;
    }
}
