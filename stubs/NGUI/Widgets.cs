// Stand-in for the NGUI add-on's widgets: UIWidget, UIBasicSprite, UISprite, UILabel, UIAtlas
// (with the sprite data it holds), UIPanel and UIProgressBar. They hold their values; nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int depth;
    public int width = 100;
    public int height = 100;

    public float alpha
    {
        get => color.a;
        set => color.a = Mathf.Clamp01(value);
    }

    public Vector2 localSize => new Vector2(width, height);

    // Snaps the widget to whole pixels.
    public virtual void MakePixelPerfect()
    {
        var p = transform.localPosition;
        transform.localPosition = new Vector3(Mathf.RoundToInt(p.x), Mathf.RoundToInt(p.y), p.z);
    }
}

public class UIBasicSprite : UIWidget
{
    public enum Flip { Nothing, Horizontally, Vertically, Both }

    public Flip flip = Flip.Nothing;
}

public class UISprite : UIBasicSprite
{
    public UIAtlas atlas;
    public string spriteName;

    // Takes the sprite's own pixel size from the atlas, when the atlas has the sprite.
    public override void MakePixelPerfect()
    {
        base.MakePixelPerfect();
        var data = atlas != null ? atlas.GetSprite(spriteName) : null;
        if (data == null) return;
        width = data.width;
        height = data.height;
    }
}

public class UILabel : UIWidget
{
    public string text = "";
    public Color effectColor = Color.black;
}

[Serializable]
public class UISpriteData
{
    public string name;
    public int width, height;
}

public class UIAtlas : MonoBehaviour
{
    public List<UISpriteData> spriteList = new List<UISpriteData>();

    // The named sprite, or null when the atlas lacks it (a blank atlas lacks all).
    public UISpriteData GetSprite(string name) =>
        string.IsNullOrEmpty(name) ? null : spriteList.Find(s => s.name == name);
}

public class UIPanel : MonoBehaviour
{
    float _alpha = 1f;
    public float alpha
    {
        get => _alpha;
        set => _alpha = Mathf.Clamp01(value);
    }

    public Vector2 clipOffset;
    // The clipped area: x, y its lower-left corner; a zero size means no clipping, the whole screen.
    public Rect clipRegion;

    public void SetRect(float x, float y, float width, float height) => clipRegion = new Rect(x, y, width, height);

    public Vector2 GetViewSize() =>
        clipRegion.width > 0f && clipRegion.height > 0f
            ? new Vector2(clipRegion.width, clipRegion.height)
            : new Vector2(Screen.width, Screen.height);
}

public class UIProgressBar : MonoBehaviour
{
    float _value = 1f;
    public float value
    {
        get => _value;
        set => _value = Mathf.Clamp01(value);
    }
}
