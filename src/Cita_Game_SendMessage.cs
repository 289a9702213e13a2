/// <summary>
/// Sends the local player's game actions to the receiver for the current run mode: in online mode
/// each method forwards to the network sender, in single-player mode to the robot judge, adding the
/// master user's id that the network calls leave out. In any other mode, such as tutorial or watch,
/// every method does nothing. Instance lazily creates and caches one object, and the class keeps no
/// other state, so calls need no order. Picking a card takes two messages: an ask-for request, then
/// a completion carrying the chosen card id.
/// </summary>
internal class Cita_Game_SendMessage {
    static Cita_Game_SendMessage instance;
    public Cita_Game_SendMessage() { }
    public static Cita_Game_SendMessage Instance() {
        if (instance == null) {
            instance = new Cita_Game_SendMessage();
        }
        return instance;
    }
    // 发送—消息—选择英雄—完成
    public void SendSelectHeroRoleComplete(int heroid) {
        if (Cita_Game.Instance().IsRunMode(RunMode.Online)) {
            NetManager.Instance().netSendMsg.cita.SendSelectHeroRoleComplete(heroid);
        }
        else if (Cita_Game.Instance().IsRunMode(RunMode.Single)) {
            Cita_SendMessageToRobotJudge.Instance().SendSelectHeroRoleComplete(Cita_Game.Instance().GetMasterUserid(), heroid);
        }
    }

    // 发送—消息—玩家操作—完成
    public void SendPlayerActionComplete(int heroid) {
        if (Cita_Game.Instance().IsRunMode(RunMode.Online)) {
            NetManager.Instance().netSendMsg.cita.SendPlayerActionComplete(heroid);
        } else if (Cita_Game.Instance().IsRunMode(RunMode.Single)) {
            Cita_SendMessageToRobotJudge.Instance().SendHeroActionComplete(Cita_Game.Instance().GetMasterUserid(), heroid);
        }
    }
    // 发送—消息—玩家操作—拿钱
    public void SendPlayerActionPickCoin() {
        if (Cita_Game.Instance().IsRunMode(RunMode.Online)) {
            NetManager.Instance().netSendMsg.cita.SendPlayerActionPickCoin();
        } else if (Cita_Game.Instance().IsRunMode(RunMode.Single)) {
            Cita_SendMessageToRobotJudge.Instance().SendPlayerActionPickCoin(Cita_Game.Instance().GetMasterUserid());
        }
    }
    // 发送—消息—玩家操作—拿牌
    public void SendPlayerActionPickCardAskfor() {
        if (Cita_Game.Instance().IsRunMode(RunMode.Online)) {
            NetManager.Instance().netSendMsg.cita.SendPlayerActionPickCardAskfor();
        } else if (Cita_Game.Instance().IsRunMode(RunMode.Single)) {
            Cita_SendMessageToRobotJudge.Instance().SendPlayerActionPickCardAskfor(Cita_Game.Instance().GetMasterUserid());
        }
    }
    public void SendPlayerActionPickCardComplete(int cardid) {
        if (Cita_Game.Instance().IsRunMode(RunMode.Online)) {
            NetManager.Instance().netSendMsg.cita.SendPlayerActionPickCardComplete(cardid);
        } else if (Cita_Game.Instance().IsRunMode(RunMode.Single)) {
            Cita_SendMessageToRobotJudge.Instance().SendPlayerActionPickCardComplete(Cita_Game.Instance().GetMasterUserid(), cardid);
        }
    }
    // 发送—消息—玩家操作—建造
    public void SendPlayerActionBuildCard(int cardid) {
        if (Cita_Game.Instance().IsRunMode(RunMode.Online)) {
            NetManager.Instance().netSendMsg.cita.SendPlayerActionBuildCard(cardid);
        } else if (Cita_Game.Instance().IsRunMode(RunMode.Single)) {
            Cita_SendMessageToRobotJudge.Instance().SendPlayerActionBuildCard(Cita_Game.Instance().GetMasterUserid(), cardid);
        }
    }
    // 发送—消息—玩家操作—技能
    public void SendPlayerActionUseSkill(Cita_SkillData skillData) {
        if (Cita_Game.Instance().IsRunMode(RunMode.Online)) {
            NetManager.Instance().netSendMsg.cita.SendPlayerActionUseSkill(skillData);
        } else if (Cita_Game.Instance().IsRunMode(RunMode.Single)) {
            Cita_SendMessageToRobotJudge.Instance().SendPlayerActionUseSkill(Cita_Game.Instance().GetMasterUserid(), skillData);
        }
    }
}
