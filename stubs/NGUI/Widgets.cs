// Stands in for NGUI's drawn widgets and panels (UIWidget, UISprite, UITexture, UILabel, UIPanel, UIAtlas, UIRoot): they hold their state; nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    Color mColor = Color.white;

    public Color color { get { return mColor; } set { mColor = value; } }
    public float alpha { get { return mColor.a; } set { mColor.a = value; } }
    public int depth { get; set; }
    public int width { get; set; } = 100;
    public int height { get; set; } = 100;

    public void SetDimensions(int w, int h)
    {
        // A width or height below the widget's minimum is kept here, where NGUI raises it to that
        // minimum.
        width = w;
        height = h;
    }
}

public class UIBasicSprite : UIWidget
{
    public enum Type { Simple, Sliced, Tiled, Filled }

    float mFillAmount = 1f;

    public Type type { get; set; }
    public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
}

public class UISprite : UIBasicSprite
{
    public UIAtlas atlas { get; set; }
    /// <summary>
    /// The name is only stored; NGUI also looks it up in the atlas.
    /// </summary>
    public string spriteName { get; set; }
}

public class UITexture : UIBasicSprite
{
    public Texture mainTexture { get; set; }
}

public class UILabel : UIWidget
{
    string mText = "";

    public string text { get { return mText; } set { mText = value ?? ""; } }
}

public class UIPanel : MonoBehaviour
{
    float mAlpha = 1f;

    public float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
    public int depth { get; set; }
    public int sortingOrder { get; set; }
    public Vector2 clipOffset { get; set; }
    public Vector4 clipRange { get; set; }
}

/// <summary>A sprite atlas; sprites are only named here.</summary>
public class UIAtlas : MonoBehaviour { }

public class UIRoot : MonoBehaviour { }
