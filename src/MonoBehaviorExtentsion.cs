/*
 * Coroutine helpers that wait the given seconds of scaled time and then invoke an action with no,
 * one or three arguments. They do nothing until passed to StartCoroutine.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// MonoBehaviourの拡張
/// </summary>
public static class MonoBehaviorExtentsion
{
	/// <summary>
	/// 指定秒数（Time.timeScaleの影響を受ける）待ってから処理を実行する
	/// </summary>
	public static IEnumerator DelayMethod(this MonoBehaviour mono, float waitTime, Action action)
	{
		yield return new WaitForSeconds(waitTime);
		action();
	}

	/// <summary>
	/// 指定秒数待ってから引数付きで処理を実行する
	/// </summary>
	public static IEnumerator DelayMethod<T>(this MonoBehaviour mono, float waitTime, Action<T> action, T t)
	{
		// The arguments are fixed when the coroutine is created, so a later change to the variable
		// passed in is not seen when the action runs.
		yield return new WaitForSeconds(waitTime);
		action(t);
	}

	/// <summary>
	/// 指定秒数待ってから引数3つ付きで処理を実行する
	/// </summary>
	public static IEnumerator DelayMethod<T1, T2, T3>(this MonoBehaviour mono, float waitTime, Action<T1, T2, T3> action, T1 t1, T2 t2, T3 t3)
	{
		yield return new WaitForSeconds(waitTime);
		action(t1, t2, t3);
	}
}
