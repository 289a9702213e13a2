/// <summary>
/// 富饶之地的运行模式: 联网, 单机(对战机器人), 观战, 新手教程
/// </summary>
public enum RunMode
{
    Online,
    Single,
    Watch,
    Tutorial
}
