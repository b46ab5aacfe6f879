/*
 * Full-screen black fade drawn with IMGUI over a lazily made texture. FadeOut resets alpha to 0
 * and sets _isFading; Update then raises alpha by RealTime.deltaTime / FADE_DURATION each frame
 * and, on reaching 1, moves to FadeInWait and tells the SceneManager on the same GameObject.
 * FadeIn lowers alpha back to 0, then clears _isFading and returns to FadeOutWait. FadeIn only has
 * an effect after a FadeOut has set _isFading, since Update returns early otherwise.
 */
using UnityEngine;
using System.Collections;

public class FadeTransition : MonoBehaviour
{
    #region 列挙型

    private enum Status
    {
        FadeOutWait,
        FadeOut,
        FadeInWait,
        FadeIn,
    }

    #endregion

    private const float FADE_DURATION = 0.2f;

    #region テクスチャ作成

    /// <summary>
    /// Captures a 32×32 area of the screen at the end of the frame into the texture and whitens one
    /// pixel; OnGUI draws it tinted with black GUI.color.
    /// </summary>
    private IEnumerator CreateBlackTexture()
    {
        _blackTexture = new Texture2D(32, 32, TextureFormat.RGB24, false);
        // Waiting for the end of frame required to work properly (don't ask... don't touch).
        yield return new WaitForEndOfFrame();

        _blackTexture.ReadPixels(new Rect(0, 0, 32, 32), 0, 0, false);
        _blackTexture.SetPixel(0, 0, Color.white);
        _blackTexture.Apply();
    }

    #endregion

    #region フェード処理
    /// <summary>
    /// フェードイン 画面が見えてくる
    /// </summary>
    public void FadeIn()
    {
        // Does not touch _isFading or alpha, so it continues from the alpha left by FadeOut.
        _status = Status.FadeIn;
    }

    private void FadeInEnd()
    {
        _isFading = false;
        _status = Status.FadeOutWait;
    }

    /// <summary>
    /// フェードアウト 画面が黒くなる
    /// </summary>
    public void FadeOut()
    {
        _isFading = true;
        _fadeAlpha = 0;
        _status = Status.FadeOut;
    }

    private void FadeOutEnd()
    {
        _status = Status.FadeInWait;

        // Requires a SceneManager component on this same GameObject, otherwise GetComponent
        // returns null and this call throws.
        this.GetComponent<SceneManager>().FadeOutEnd();

    }

    #endregion

    private Status _status;

    private Texture2D _blackTexture;
    private float _fadeAlpha;
    private bool _isFading;


    private void Update()
    {
        if (!_isFading)
        {
            return;
        }

        if (_status == Status.FadeOut)
        {
            if (_fadeAlpha != 1)
            {
				// Example: at 60 frames per second alpha gains about 0.083 per frame, reaching 1
				// in about 12 frames; it can overshoot above 1 on the last step.
				_fadeAlpha += RealTime.deltaTime / FADE_DURATION;
                if (_fadeAlpha >= 1)
                {
                    FadeOutEnd();
                }
            }
        }
        else if (_status == Status.FadeIn)
        {
            if (_fadeAlpha != 0)
            {
				_fadeAlpha -= RealTime.deltaTime / FADE_DURATION;
                if (_fadeAlpha <= 0)
                {
                    FadeInEnd();
                }
            }
        }
    }

    void OnGUI()
    {
        if (_blackTexture == null)
        {
            // The coroutine assigns _blackTexture before its first yield, so later OnGUI calls see
            // it and do not start another.
            StartCoroutine(nameof(CreateBlackTexture));
        }

        if (!_isFading)
        {
            return;
        }

        // Alpha can be slightly above 1 or below 0 after the last step; the color is used as is.
        GUI.color = new Color(0, 0, 0, _fadeAlpha);

        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), _blackTexture);
    }
}
