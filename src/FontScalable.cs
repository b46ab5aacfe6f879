/*
 * Scales the object so a TextMesh's visible size follows fontScale whatever its fontSize is, in
 * edit mode as well as in play.
 */
using UnityEngine;

[ExecuteInEditMode()]
public class FontScalable : MonoBehaviour {

	private TextMesh textMesh;

	[Range(1,6)]
	public float fontScale = 1;

	void Start () {
		textMesh = GetComponent<TextMesh>();
	}

	// Update is called once per frame
	void Update () {
		Vector3 scale = new Vector3(1,1,1) * fontScale;
		int fontSize = textMesh.fontSize;
		fontSize = fontSize == 0 ? 12 : fontSize;
		// A fontSize of 0 counts as 12. For example, fontSize 64 with fontScale 2 gives a local
		// scale of 2 × 12.8 / 64 = 0.4.
		float scalingRate = 12.8f / fontSize;
		transform.localScale = scale * scalingRate;
	}
}
