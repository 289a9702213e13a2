using LitJson;

/// <summary>
/// Fields are filled by field name from the config JSON, so renaming a field breaks that mapping.
/// </summary>
public class SystemConfig
{
    public int version;
    //ios升级地址
    public string updateurl;
    public string ruleintroduceurl;
    //是否是测试版 1.是 0否
    public int istest;
    //是否强制升级 1.是 0.否
    public int forceupdate;
    //强制升级时提示信息
    public string updatemessage;
    //分享链接
    public string shareurl;
    //公告
    public string notification;
    //分享图片地址
    public string shareimgurl;
}
