/*
 * Holds the card sprites and finds one by its "Art_Card_" name; the static instance is set in
 * Awake, so Instance() returns null until then.
 */
using UnityEngine;

/**
 * 地产大亨_图片管理
 * */
public class Art_SpriteManager : MonoBehaviour
{
    private static Art_SpriteManager instance;

    /// <summary>
    /// 卡牌图片, 以 "Art_Card_" + 卡牌ID 命名
    /// </summary>
    public Sprite[] cardSprites;

    public static Art_SpriteManager Instance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
    }

    public Sprite GetCardSprite(int cardID)
    {
        string spriteName = "Art_Card_" + cardID;
        // Linear scan that skips null entries; it returns null when no sprite has that name.
        foreach (Sprite sprite in cardSprites)
        {
            if (sprite != null && sprite.name.Equals(spriteName))
            {
                return sprite;
            }
        }
        return null;
    }
}
