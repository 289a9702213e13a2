/*
 * Sets the card list's title from the current command; any command without a case leaves the
 * previous title unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 一个牌列表，title随当前命令显示标语
/// </summary>
public class MrJack_UICardList : MonoBehaviour
{
    public Text _title;

    /// <summary>
    /// Detective and Jack each pick a first and a second role card, and Holmes draws an innocent
    /// card; each of these steps has its own prompt.
    /// </summary>
    public void ChangeTitleWithCMD(CMD cmd)
    {
        switch (cmd)
        {
            case CMD.detective_choose_firstcard:
                _title.text = "警探选择第一张角色牌";
                break;
            case CMD.detective_choose_secondcard:
                _title.text = "警探选择第二张角色牌";
                break;
            case CMD.jack_choose_firstcard:
                _title.text = "杰克选择第一张角色牌";
                break;
            case CMD.jack_choose_secondcard:
                _title.text = "杰克选择第二张角色牌";
                break;
            case CMD.holmes_choose_innocent:
                _title.text = "福尔摩斯抽取一张无辜者牌";
                break;
            default:
                break;
        }
    }
}
