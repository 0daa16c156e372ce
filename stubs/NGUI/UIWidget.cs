// Stand-in for NGUI's widgets (UIWidget, UILabel, UISprite, UI2DSprite): they keep their text, sprite, color and depth; nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int depth;

    // NGUI snaps the widget to whole pixels and unit scale; there is no art size to apply here.
    public void MakePixelPerfect()
    {
        Vector3 pos = transform.localPosition;
        transform.localPosition = new Vector3(Mathf.Round(pos.x), Mathf.Round(pos.y), Mathf.Round(pos.z));
        Vector3 scale = transform.localScale;
        transform.localScale = new Vector3(Mathf.Sign(scale.x), Mathf.Sign(scale.y), 1f);
    }
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UISprite : UIWidget
{
    public string spriteName;
}

public class UI2DSprite : UIWidget
{
    public Sprite sprite2D;
}
