/*
 * Keeps shared game state for one client in a lazily created singleton: turn counters, role and
 * card lists, and flags for what the current player has done this turn. Several property setters
 * do more than store the value. They show or hide a UI layer, switch click detection on two named
 * pieces, change a card-list title, or enable the end-round button once the piece has moved and
 * the skill has been used. The static transforms and _mapScript are read by these setters, so they
 * need to be assigned before the setters run. CurrentRound clears the two per-turn flags.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class MrJack_GameDefaultManager
{
    private List<ChessUnitKind> _roleChessList;
    /// <summary>
    /// Public as well as wrapped by Instance; assigning it directly skips the list setup that
    /// Instance does.
    /// </summary>
    public static MrJack_GameDefaultManager _instance;
    /// <summary>
    /// Children of _chessTrans are matched by name in GoodlayCallRole.
    /// </summary>
    public static Transform _mapTrans;
    public static Transform _chessTrans;
    public static Transform _routeTrans;
    public GameObject _UIGamePanel;
    /// <summary>
    /// Used to enable the end-round button, so it must be assigned before both per-turn flags can
    /// become true.
    /// </summary>
    [HideInInspector]public MrJack_Map _mapScript;
    [HideInInspector]public List<ChessUnitKind> _oddRoundCardList;
    [HideInInspector]public List<ChessUnitKind> _evenRoundCardList;
    [HideInInspector]public ChessUnitKind _jackChessUnitKind;
    [HideInInspector]public RoleKind _roleKind;
    [HideInInspector]public List<Transform> _John_H_WastonExposeList;
    [HideInInspector]public bool _gullExchangeRole;
    private bool _goodlayCallRole;
    private bool _roleChessAlreadyMoved;
    private bool _roleSkillAlreadyUsed;
    /// <summary>
    /// Start angle for the John_H_Waston piece.
    /// </summary>
    [HideInInspector] public int _John_H_WastonAngle = 30;
    /// <summary>
    /// 1 means the player may act; any other value shows the blocking layer through Canoperate.
    /// </summary>
    private int _canoperate = 1;
    [HideInInspector]public int _totalSteps = 3;
    [HideInInspector]public bool _usingSkillFirst=true;
    public bool _lastRoundExposeFlag=true;//杰克的技能公布 进行最后一回合的技能发动 但不会被公布
    private CMD _player_CMD;
    /// <summary>
    /// Stays -1 until a round is first set.
    /// </summary>
    private int _currentRound=-1;
    public int _currentDay=-1;
    internal bool isRobotRoom;//如果是机器房间则不能用暂停键提示

    public static MrJack_GameDefaultManager Instance
    {
        get
        {
            if (_instance==null)
            {
                // Created with plain new rather than found in a scene. Only these three lists are
                // set up here; the other reference fields keep their defaults until assigned.
                _instance = new MrJack_GameDefaultManager();
                _instance._oddRoundCardList = new List<ChessUnitKind>();
                _instance._evenRoundCardList = new List<ChessUnitKind>();
                _instance._John_H_WastonExposeList = new List<Transform>();
            }
            return _instance;
        }

        set
        {
            _instance = value;
        }
    }

    public List<ChessUnitKind> RoleChessList
    {
        get
        {
            if (_roleChessList == null)
            {
                _roleChessList = new List<ChessUnitKind>();
            }
            return _roleChessList;
        }
    }

    public int Canoperate
    {
        get
        {
            return _canoperate;
        }

        set
        {
            _canoperate = value;
            // Any value other than 1, such as 0, counts as not allowed and shows the layer.
            if (value == 1)//可操作
            {
                MrJack_PanelMainUIController.Instance.HideLayer(
                    MrJack_PanelMainUIController.UILayer.L_Canoperate);
            }
            else
            {
                MrJack_PanelMainUIController.Instance.ShowLayer(
                    MrJack_PanelMainUIController.UILayer.L_Canoperate);
            }

        }
    }

    public bool GoodlayCallRole
    {
        get
        {
            return _goodlayCallRole;
        }

        set
        {
            _goodlayCallRole = value;
            if (value == false)
            {
                // Clearing the flag makes the pieces named cap0 and cap1 clickable again through
                // their Image raycastTarget, and setting it blocks clicks on them.
                foreach (Transform item in _chessTrans)
                {
                    if (item.name == ChessUnitKind.cap0.ToString()
                        || item.name == ChessUnitKind.cap1.ToString())
                    {
                        item.GetComponent<Image>().raycastTarget = true;
                    }
                }
            }
            else
            {
                foreach (Transform item in _chessTrans)
                {
                    if (item.name == ChessUnitKind.cap0.ToString()
                        || item.name == ChessUnitKind.cap1.ToString())
                    {
                        item.GetComponent<Image>().raycastTarget = false;
                    }
                }
            }
        }
    }

    public bool RoleChessAlreadyMoved
    {
        get
        {
            return _roleChessAlreadyMoved;
        }

        set
        {
            _roleChessAlreadyMoved = value;
            // The end-round button is enabled only when this flag and RoleSkillAlreadyUsed are
            // both true and the panel mask is hidden. Setting either flag to false never disables
            // the button here.
            if (RoleSkillAlreadyUsed == true
                && value == true
                && !MrJack_PanelMainUIController.Instance.PanelMask.activeSelf)
            {
                _mapScript.EndRoundBtnEnable();
            }
        }
    }

    public bool RoleSkillAlreadyUsed
    {
        get
        {
            return _roleSkillAlreadyUsed;
        }

        set
        {
            _roleSkillAlreadyUsed = value;
            // Mirrors RoleChessAlreadyMoved, so whichever of the two flags becomes true last
            // triggers the button.
            if (_roleChessAlreadyMoved == true
                && value == true
                && !MrJack_PanelMainUIController.Instance.PanelMask.activeSelf)
            {
                _mapScript.EndRoundBtnEnable();
            }
        }
    }

    public CMD Player_CMD
    {
        get
        {
            return _player_CMD;
        }
        set//决定某牌列表的title显示什么标语
        {
            _player_CMD = value;
            // Only the card-choosing and innocent-choosing commands change a title; the other
            // listed cases and default just store the value.
            switch (_player_CMD)
            {
                case CMD.system_allocation_role:
                    break;
                case CMD.jack_choose_card:
                    break;
                case CMD.showJackCard:
                    break;
                case CMD.system_allocation_card:
                    break;
                case CMD.detective_choose_firstcard:
                    MrJack_UICardListController.Instance._roleCardListScript.ChangeTitleWithCMD(
                        CMD.detective_choose_firstcard);
                    break;
                case CMD.detective_choose_secondcard:
                    MrJack_UICardListController.Instance._roleCardListScript.ChangeTitleWithCMD(
                        CMD.detective_choose_secondcard);
                    break;
                case CMD.jack_choose_firstcard:
                    MrJack_UICardListController.Instance._roleCardListScript.ChangeTitleWithCMD(
                        CMD.jack_choose_firstcard);
                    break;
                case CMD.jack_choose_secondcard:
                    MrJack_UICardListController.Instance._roleCardListScript.ChangeTitleWithCMD(
                        CMD.jack_choose_secondcard);
                    break;
                case CMD.holmes_choose_innocent:
                    MrJack_UICardListController.Instance._innocentCardListScript.ChangeTitleWithCMD(
                        CMD.holmes_choose_innocent);
                    break;
                default:
                    break;
            }
        }
    }


    public int CurrentRound//设置当前为第几回合，同时清除已有技能状态
    {
        get
        {
            return _currentRound;
        }

        set
        {
            _currentRound = value;
            // Resets go through Instance rather than this object. Since the setters act only on
            // true, clearing the flags does nothing to the UI beyond storing false.
            if (Instance.RoleChessAlreadyMoved)
            {
                Instance.RoleChessAlreadyMoved = false;
            }
            if (Instance.RoleSkillAlreadyUsed)
            {               
                Instance.RoleSkillAlreadyUsed = false;
            }
        }
    }

    public int CurrentDay
    {
        get
        {
            return _currentDay;
        }

        set
        {
            _currentDay = value;
        }
    }
}
