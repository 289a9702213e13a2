/*
 * Holds shared constants with no logic: two static readonly debug switches, a long set of
 * lowercase string keys, regular expressions for 11-digit numbers starting with 1, color-tagged
 * rich-text labels, a default password string and a list-cell reuse identifier.
 */
using UnityEngine;

public class MrJack_UIControllerConst
{
	/// <summary>
	/// Declared static readonly rather than const, so callers read the value at run time instead of
	/// having it copied into them at compile time.
	/// </summary>
	public static readonly bool DEBUG_PING = false;

    /// <summary>
    /// Each key is a fixed string, so changing a value here changes the key that every user of the
    /// constant sends or looks up.
    /// </summary>
    public const string Join_room = "join_room";
    public const string Leave_room = "leave_room";
    public const string Player_ready = "player_ready";
    public const string Ready_status = "readystatus";
    public const string Start_game = "startgame";
    public const string Allocation_role = "allocation_role";
    public const string Role_kind = "role_kind";
    public const string Jack_cards = "jack_cards";
    public const string System_allocation_card = "system_allocation_card";
    public const string Jack_choose_card = "jack_choose_card";
    public const string Player_choosed_card = "player_choosed_card";
    public const string EndRound = "end_round";
    public const string Move_chess = "move_chess";
    public const string Search_route = "search_route";
    public const string Holmes_show_innocent_list = "holmes_show_innocent_list";
    public const string Holmes_choose_innocent = "holmes_choose_innocent";
    public const string Gull_exchange = "gull_exchange";
    public const string Cancel_move = "cancel_move";
    public const string Goodlay_call_chess = "goodlay_call_chess";
    public const string Light_goodlay_call = "light_goodlay_call";
    /// <summary>
    /// These two values keep a capital H, unlike the other all-lowercase keys.
    /// </summary>
    public const string John_H_Waston_rotate = "john_H_Waston_rotate";
    public const string John_H_Waston_angle_index = "john_H_Waston_angle_index";
    public const string Game_end = "game_end";
    public const string Search_route_result = "search_route_result";
    public const string Change_password = "change_password";
    public const string Is_skill_first = "is_skill_first";
    /// <summary>
    /// The field name is lowercase like its value, unlike the other capitalized names.
    /// </summary>
    public const string roomtimer = "roomtimer";
    public const string Catch_jack = "catch_jack";
    public const string Player_give_up = "player_give_up";
    public const string Suspect_list = "suspect_list";
    public const string Jack_expose = "jack_expose";
    public const string Gameinfo = "gameinfo";
    /// <summary>
    /// 请求用户信息
    /// </summary>
    public const string Request_userinfo = "request_userinfo";
    /// <summary>
    /// 请求游戏状态
    /// </summary>
    public const string Request_gameinfo = "request_gameinfo";

    public const string Canoperate = "canoperate";

    //用户注册、修改资料时  手机号格式验证
    //移动 号段:134、135、136、137、138、139、147、150、151、152、157、158、159、182、183、184、187、188、198、199
    public const string Yidong_phone_num = "^[1]{1}(([3]{1}[4-9]{1})|([4]{1}[7]{1})|([5]{1}[012789]{1})|([8]{1}[23478]{1})|([9]{1}[89]{1}))[0-9]{8}$";
    //联通 130、131、132、145、155、156、166、176、185、186
    public const string Liantong_phone_num = "^[1]{1}(([3]{1}[0-2]{1})|([4]{1}[5]{1})|([5]{1}[56]{1})|([6]{1}[6]{1})|([7]{1}[6]{1})|([8]{1}[56]{1}))[0-9]{8}$";
    //电信 133、153、177、180、181、189
    public const string Dianxin_phone_num = "^[1]{1}(([3]{1}[3]{1})|([5]{1}[3]{1})|([7]{1}[7]{1})|([8]{1}[019]{1}))[0-9]{8}$";
    /// <summary>
    /// Only checks a leading 1 followed by ten more digits, and nothing after them.
    /// </summary>
    public const string Phone_num = "^[1]{1}[0-9]{10}$";

    public const string defaultValue = "defaultValue";
    public const string Login_user_name = "login_user_name";
    public const string Login_password = "login_password";

    public const string Logintype = "logintype";
    public const string versionCode = "versionCode";

    /// <summary>
    /// These use Unity rich-text color tags, so the text shows colored only where rich text is
    /// enabled.
    /// </summary>
    public const string Jack_richtxt = "<color=#3fe2b8ff>杰克</color>";
    public const string Police_richtxt = "<color=#3096f5ff>警探</color>";


    /// <summary>
    /// Same rich-text tagging as the role labels, used as a started or not-started status label.
    /// </summary>
    public const string StartText = "<color=#2edb4fff>游戏中</color>";
    public const string No_StartText = "<color=#ff0000ff>未开始</color>";
    public const string DefaultPassword = "123456";

    //房间大厅Cell重用ID
    public const string RowCellReuseIdentifier = "RowCellReuseIdentifier";
    /// <summary>
    /// 帧数调试(需要的时候置true) 正式发布时置为false
    /// </summary>
    public readonly static bool DEBUG_FPS = false;
}
