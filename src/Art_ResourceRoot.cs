using UnityEngine;

/**
 * 地产大亨_预制体资源
 * */
[System.Serializable]
public class Art_ResourceRoot
{
    public GameObject prefab_Anim_Money_Pocket;   // 金币袋: 超过60的金额
    public GameObject prefab_Anim_Money_X;        // 金币堆: 60及以下的金额
    public GameObject prefab_GoldNum;             // 金币数飘字, 子物体 TextGoldNum
    public GameObject prefab_HandCard;            // 手牌, 子物体 Card
    public GameObject prefab_AudioManager;        // 音频管理, 四个音源
}
