/*
 * Turns each player action into one message for the game server. Every public method writes a
 * small JSON text for its parameters and passes it to Send, which wraps it as
 * {"cmd":"cita","action":...,"data":...} and hands it to NetManager, with no user id included.
 */
using LitJson;
using UnityEngine;

/// <summary>
/// 富饶之地联网模式发往游戏服务器的玩家动作: 每个动作一行JSON, {"cmd":"cita","action":动作,"data":参数}.
/// 不带用户ID, 服务器知道是谁的连接.
/// </summary>
public class Cita_NetSendMsg
{
    private void Send(string action, string json)
    {
        Debug.Log("[cita] send " + action + " " + json);
        JsonData msg = new JsonData();
        msg["cmd"] = "cita";
        msg["action"] = action;
        // The JSON text is parsed back into JsonData so that data goes out as a nested object, not
        // a string; for example, SendPlayerActionBuildCard(25) yields "data":{"cardid":25}.
        msg["data"] = JsonMapper.ToObject(json);
        NetManager.Instance().SendToGameServer(msg);
    }

    // 1.3.3 玩家选择英雄身份
    public void SendSelectHeroRoleComplete(int heroid)
    {
        Send("SelectHeroRoleComplete", "{\"heroid\":" + heroid + "}");
    }

    // 1.3.5 玩家发动英雄能力结束
    public void SendPlayerActionComplete(int heroid)
    {
        Send("PlayerActionComplete", "{\"heroid\":" + heroid + "}");
    }

    // 1.3.6 玩家拿2枚金币
    public void SendPlayerActionPickCoin()
    {
        Send("PlayerActionPickCoin", "{}");
    }

    // 1.3.7 玩家拿1张卡牌(抽卡)
    public void SendPlayerActionPickCardAskfor()
    {
        Send("PlayerActionPickCardAskfor", "{}");
    }

    // 1.3.8 抽卡完成
    public void SendPlayerActionPickCardComplete(int cardid)
    {
        Send("PlayerActionPickCardComplete", "{\"cardid\":" + cardid + "}");
    }

    // 1.3.9 玩家建造卡牌
    public void SendPlayerActionBuildCard(int cardid)
    {
        Send("PlayerActionBuildCard", "{\"cardid\":" + cardid + "}");
    }

    // 1.3.10 玩家发动技能
    public void SendPlayerActionUseSkill(Cita_SkillData skillData)
    {
        Send("PlayerActionUseSkill", JsonMapper.ToJson(skillData));
    }
}
