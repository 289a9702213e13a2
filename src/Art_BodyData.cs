/**
 * 传输数据中值
 * */
public class Art_BodyData
{
    /// <summary>
    /// Each constant's value is the same text as its name, character for character. The value, not
    /// the name, is the key string that callers pass.
    /// </summary>
    public const string code = "code";
    public const string body = "body";
    public const string playerId = "playerId";
    public const string fromserver = "fromserver";
    public const string cardNo = "cardNo";
    public const string price = "price";
    public const string bidModel = "bidModel";
    public const string auctionType = "auctionType";
    public const string nextPlayerId = "nextPlayerId";
    public const string auctionPrice = "auctionPrice";
    public const string auctionWay = "auctionWay";
    public const string lastPrice = "lastPrice";
    public const string season = "season";
    public const string currentArtRankingInfo = "currentArtRankingInfo";
    public const string initHand = "initHand";
    public const string unionCardNo = "unionCardNo";
    public const string auctionCard = "auctionCard";
    public const string auctionPlayerId = "auctionPlayerId";
    public const string unionPlayerId = "unionPlayerId";
    public const string isGiveUp = "isGiveUp";
    public const string biddingMap = "biddingMap";
    public const string playerInfo = "playerInfo";
    public const string artRankingInfo = "artRankingInfo";
    public const string supplement = "supplement";
    public const string card = "card";
    public const string playerlist = "playerlist";
}
