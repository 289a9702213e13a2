public class CardLocation
{


    /// <summary>
    /// These names are matched to JSON keys, so keep the snake_case names.
    /// </summary>
    public int chess_num;
    public int map_num;

}
/// <summary>
/// 玩家选择的警探牌和是不是杰克
/// </summary>
public class Choosed_card
{
    /// <summary>
    /// 警探牌编号
    /// </summary>
    public int card;
    /// <summary>
    /// 是不是杰克标志位 1是 0不是
    /// </summary>
    public int isjack;
}
