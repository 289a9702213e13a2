/*
 * Scene singleton exposing the role card list and the innocent card list, assigned to the static
 * Instance in Awake.
 */
using UnityEngine;

/// <summary>
/// 角色牌列表与无辜者牌列表
/// </summary>
public class MrJack_UICardListController : MonoBehaviour
{
    public static MrJack_UICardListController Instance;

    public MrJack_UICardList _roleCardListScript;
    public MrJack_UICardList _innocentCardListScript;

    void Awake()
    {
        Instance = this;
    }
}
