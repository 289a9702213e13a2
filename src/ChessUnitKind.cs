/// <summary>
/// 棋子种类，枚举名即棋子在棋盘上的物体名
/// </summary>
public enum ChessUnitKind
{
    cap0,
    cap1,
}
