/*
 * Drives the platform spinner through Unity's Handheld API: Awake applies the serialized Android
 * style, Show starts the spinner from a coroutine, and the static Hide stops it from anywhere.
 */
using UnityEngine;
using System.Collections;

public class ActivityIndicator : MonoBehaviour
{
    [SerializeField]
    private AndroidActivityIndicatorStyle _androidStyle;

    void Awake()
    {
        Handheld.SetActivityIndicatorStyle(_androidStyle);
    }

	public void Show()
	{
		StartCoroutine(StartActivityIndicator());
	}

	private IEnumerator StartActivityIndicator()
    {
        Handheld.StartActivityIndicator();

		// A zero-second wait still suspends the coroutine, so it finishes on a later frame after
		// the indicator has started.
		yield return new WaitForSeconds(0.0f);
    }

	public static void Hide()
	{
		Handheld.StopActivityIndicator();
	}
}
