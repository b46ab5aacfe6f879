/*
 * Random draws on UnityEngine.Random, either a hit at a given percentage or a key picked in
 * proportion to its weight.
 */
using UnityEngine;
using System.Collections.Generic;

public static class ProbabilityCalclator
{
    /// <summary>
    /// パーセント分の1に当たるかを抽選する。
    /// </summary>
    public static bool DetectFromPercent(int percent)
    {
        return DetectFromPercent((float)percent);
    }

    /// <summary>
    /// パーセント分の1に当たるかを抽選する。
    /// </summary>
    public static bool DetectFromPercent(float percent)
    {
        // The number of decimal digits in the percent's text sets the resolution. 12.5 has one
        // digit, so the draw is Range(0, 1000) < 125, a 12.5% chance; a whole percent draws
        // Range(0, 100) < percent.
        var digit = 0;
        if (percent.ToString(System.Globalization.CultureInfo.InvariantCulture).IndexOf(".") > 0)
        {
            digit = percent.ToString(System.Globalization.CultureInfo.InvariantCulture).Split('.')[1].Length;
        }
        var digitRate = (int)Mathf.Pow(10f, digit);
        var totalRate = 100 * digitRate;
        var detect = (int)(digitRate * percent);
        // RangeのMaxはint.MaxValueオーバー時のMaxValue同値で0が返るため使用禁止
        return UnityEngine.Random.Range(0, totalRate) < detect;
    }

    /// <summary>
    /// 辞書からランダムにキーを選出する。使用率の別はint
    /// </summary>
    public static T DetermineFromDict<T>(Dictionary<T, int> targetDict)
    {
        // Copies the int weights into a float dictionary and reuses the float overload.
        var convertedDict = new Dictionary<T, float>();
        foreach (var data in targetDict)
        {
            convertedDict.Add(data.Key, data.Value);
        }
        return DetermineFromDict<T>(convertedDict);
    }

    /// <summary>
    /// 辞書からランダムにキーを選出する。使用率の別はfloat。
    /// </summary>
    public static T DetermineFromDict<T>(Dictionary<T, float> targetDict)
    {
        // Draws a point in [0, sum] and subtracts weights in enumeration order until it goes below
        // zero. With weights {a:1, b:3} and a draw of 2.0, a leaves 1.0 and b returns.
        float sum = 0.0f;
        foreach (var data in targetDict.Values)
        {
            sum += data;
        }
        var rand = UnityEngine.Random.Range(0f, sum);
        foreach (var data in targetDict)
        {
            rand -= data.Value;
            if (rand < 0)
            {
                return data.Key;
            }
        }
        // If nothing goes below zero, for example when the draw equals sum or all weights are 0,
        // an error is logged and the first key is returned.
        Debug.LogError("抽選ができませんでした");
        var list = new List<T>(targetDict.Keys);
        return list[0];
    }
}
