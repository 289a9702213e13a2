/*
 * Fills one text row per player result with the rank, nickname, total and the five score parts,
 * and hides rows past the number of results.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 游戏结束: 按名次列出每个玩家的得分
/// </summary>
public class Cita_PanelGameOver : MonoBehaviour
{
    public Text[] textRows;

    public void Show(List<Cita_GameOverPlayerResult> playerResultList)
    {
        gameObject.SetActive(true);
        for (int i = 0; i < textRows.Length; i++)
        {
            textRows[i].gameObject.SetActive(i < playerResultList.Count);
            if (i < playerResultList.Count)
            {
                Cita_GameOverPlayerResult result = playerResultList[i];
                Cita_GameOverPlayerResult.ScoreSet scoreSet = result.scoreSet;
                // The rank shown is just i + 1, so the list must already be in finishing order;
                // results beyond textRows.Length are not shown.
                textRows[i].text = string.Format("{0}. {1} {2}分 (建筑{3} 五类{4} 首先完成{5} 完成{6} 特殊{7})",
                    i + 1, result.nickname, scoreSet.totalScore, scoreSet.buildScore, scoreSet.fiveTypeScore, scoreSet.firstFinishScore, scoreSet.otherFinishScore, scoreSet.specialScore);
            }
        }
    }
}
