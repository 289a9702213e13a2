using UnityEngine;

/**
 * 地产大亨_游戏: 持有预制体资源, 开始时准备卡牌数据
 * */
public class Art_Game : MonoBehaviour
{
    private static Art_Game instance;

    public Art_ResourceRoot resourceRoot;   // 动画, 手牌, 音频管理的预制体

    public static Art_Game Instance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        // 卡牌数据: 出牌动画按卡牌ID查竞拍方式
        Art_CardHelper.Instance().Init();
    }
}
