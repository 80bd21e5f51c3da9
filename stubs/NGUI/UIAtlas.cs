// Stand-in for NGUI (Tasharen's UI kit): the atlas; the art is not here, so every sprite is a blank placeholder of a size.
using System.Collections.Generic;
using UnityEngine;

public class UISpriteData
{
    public string name;
    public int width;
    public int height;
}

public class UIAtlas : MonoBehaviour
{
    // Size of the placeholder answered for a name the scene did not list.
    public int defaultWidth = 100;
    public int defaultHeight = 50;

    // Sprites a scene may list with their own size.
    public List<UISpriteData> spriteList = new List<UISpriteData>();

    public UISpriteData GetSprite(string name)
    {
        foreach (UISpriteData sprite in spriteList)
        {
            if (sprite != null && sprite.name == name) return sprite;
        }
        UISpriteData blank = new UISpriteData();
        blank.name = name;
        blank.width = defaultWidth;
        blank.height = defaultHeight;
        return blank;
    }
}
