public class AlvaraBaseMessageBean
{
    /** 服务器消息标志  单机默认为 true */
    public bool fromserver;
	/** 回放记录标志 */
	public bool datarecord;
	/** 错误码  单机为 AlvaraGameConstants.Code_Normal */
	public int code;
    /** 消息内容*/
	public string body;


}
