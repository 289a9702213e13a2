/// <summary>
/// 发往游戏服务器的消息, 按游戏分组
/// </summary>
public class NetSendMsg
{
    public Cita_NetSendMsg cita = new Cita_NetSendMsg();
}
