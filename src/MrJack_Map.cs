/*
 * Registers this board and its Chess child with MrJack_GameDefaultManager on Awake, and exposes
 * enabling of the end-round button.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 棋盘
/// </summary>
public class MrJack_Map : MonoBehaviour
{
    public Button _endRoundBtn;

    /// <summary>
    /// 把棋盘和棋子交给游戏状态管理
    /// </summary>
    void Awake()
    {
        MrJack_GameDefaultManager.Instance._mapScript = this;
        // Find searches direct children only and returns null when none is named Chess.
        MrJack_GameDefaultManager._chessTrans = transform.Find("Chess");
    }

    /// <summary>
    /// 棋子已移动且技能已使用后，结束回合按钮可点
    /// </summary>
    public void EndRoundBtnEnable()
    {
        _endRoundBtn.interactable = true;
    }
}
