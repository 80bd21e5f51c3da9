// Stand-in for NGUI (Tasharen's UI kit): the atlas; the art is not here, so every sprite is a blank placeholder of a size.
using UnityEngine;

public class UISpriteData
{
    public string name;
    public int width;
    public int height;
}

public class UIAtlas : MonoBehaviour
{
    // Size of the blank placeholder answered for every sprite.
    public int defaultWidth = 100;
    public int defaultHeight = 50;

    public UISpriteData GetSprite(string name)
    {
        UISpriteData blank = new UISpriteData();
        blank.name = name;
        blank.width = defaultWidth;
        blank.height = defaultHeight;
        return blank;
    }
}
