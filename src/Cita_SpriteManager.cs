/*
 * Serves hero and card sprites by id from arrays filled in the Unity inspector; the instance is
 * found once through a scene object named SpriteManager.
 */
using UnityEngine;

/// <summary>
/// 富饶之地的图片: 英雄牌和建筑卡牌, 下标即编号, 0为背面
/// </summary>
public class Cita_SpriteManager : MonoBehaviour
{
    private static Cita_SpriteManager instance;

    public Sprite[] heroSprites;
    public Sprite[] cardSprites;

    public static Cita_SpriteManager Instance()
    {
        if (instance == null)
        {
            // Looked up lazily and cached; the scene must contain that object with this component.
            instance = GameObject.Find("SpriteManager").GetComponent<Cita_SpriteManager>();
        }
        return instance;
    }

    public Sprite GetHeroSprite(int heroid)
    {
        // The id is used directly as the array index.
        return heroSprites[heroid];
    }

    public Sprite GetCardSprite(int cardid)
    {
        return cardSprites[cardid];
    }
}
