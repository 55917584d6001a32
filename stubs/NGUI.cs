// Stand-in for the NGUI widget library: the widgets keep the text, sprite name, colour and tween
// settings that the scripts give them; nothing is drawn or animated here.
using UnityEngine;

public class UIRect : MonoBehaviour
{
    /// <summary>The nearest UIRect above this one.</summary>
    public UIRect parent
    {
        get
        {
            for (Transform t = transform.parent; t != null; t = t.parent)
            {
                UIRect rect = t.GetComponent<UIRect>();
                if (rect != null) return rect;
            }
            return null;
        }
    }
}

public class UIWidget : UIRect
{
    public Color color = Color.white;
}

public class UILabel : UIWidget
{
    public string text = string.Empty;
}

public class UISprite : UIWidget
{
    public string spriteName = string.Empty;
}

public class UITweener : MonoBehaviour
{
    public float delay;

    /// <summary>Rewinds the tween to its first frame; no frames are drawn here.</summary>
    public void ResetToBeginning()
    {
    }
}

public class TweenAnchor : UITweener
{
}

public class TweenAlpha : UITweener
{
}
