// Stand-in for NGUI (Tasharen's UI kit): the widget base, UILabel and UISprite, as the game's scripts use them.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int width = 100;
    public int height = 100;

    public Vector2 localSize
    {
        get { return new Vector2(width, height); }
    }
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UISprite : UIWidget
{
    public string spriteName;
    public UIAtlas atlas;
}
