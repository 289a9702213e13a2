/*
 * Plain data holders for the game: per-player state, season hand additions, end-of-game results,
 * table ranking entries and a recovery snapshot. The file also defines integer code sets for bid,
 * buyer and seller types. Art_BidType's 1–5 are the bidType values in Art_CardHelper's table and
 * the cases PlayMusicBidedType voices; FIXED_PRICE (6) appears in neither. Art_SellerType's 0–4
 * line up with the card type field, and InitBuyCardNumData uses them as buyCardNum's keys.
 */
using System.Collections.Generic;

/**
 * 玩家信息
 * */
public class Art_PlayerInfo
{
    public string avatarUrl;
    public string skinUrl;

    public string nickname;
    public int seatnum = 0; //座位号
    public int playerId = 0;
    public int money = 0;
    public int symbol = 0;  //卖家标识
    public bool isGiveUp = false;
    public bool isVip = false;
    /// <summary>
    /// This is keyed by seller type and stays empty until InitBuyCardNumData fills it.
    /// </summary>
    public Dictionary<int, int> buyCardNum = new Dictionary<int, int>();
    public List<int> handCard = new List<int>();
    public List<int> tableCard = new List<int>();
    /// <summary>
    /// Existing entries are cleared first so the five Add calls do not throw on keys already
    /// present. Afterwards every seller type has a count of 0.
    /// </summary>
    public void InitBuyCardNumData()
    {
        if (buyCardNum != null || buyCardNum.Count > 0)
        {
            buyCardNum.Clear();
        }

        buyCardNum.Add(Art_SellerType.SELLER_TYPE_PURPLE, 0);
        buyCardNum.Add(Art_SellerType.SELLER_TYPE_BLUE, 0);
        buyCardNum.Add(Art_SellerType.SELLER_TYPE_WHITE, 0);
        buyCardNum.Add(Art_SellerType.SELLER_TYPE_YELLOW, 0);
        buyCardNum.Add(Art_SellerType.SELLER_TYPE_GREEN, 0);

    }
}

public class SeasonAddHandCard
{
    public int playerId;
    public List<int> handCard;
}

public class GameOverPlayerInfo
{
    public int score;
    public int addGold;
    public int addStanding;
    public int addExp;
    public int playerId;
    public string avatarUrl;
    public string nickname;
}

public class TableCardInfo
{
    public int ranking;
    public int historyPrice;
    public int num;
    /// <summary>
    /// This starts as an empty list rather than null.
    /// </summary>
    public List<int> currentArts = new List<int>();
}

/**
 * 竞拍方式
 * */
public class Art_BidType {

    /**
     * 公开叫价
     * */
    public const int BID_TYPE_PRICE_PUBLIC = 1;

    /**
     * 一口价
     * */
    public const int BID_TYPE_ROUND_ONE = 2;

    /**
     * 明价
     * */
    public const int BID_TYPE_PRICE_DARK = 3;

    /**
     * 定价
     * */
    public const int BID_TYPE_PRICE_FIXED = 4;

    /**
    * 联合
    * */
    public const int BID_TYPE_PRICE_UNION = 5;

    /**
     * 固定价格:中场拍：6
     * */
    public const int FIXED_PRICE=6;
}

/**
 * 买入地产类型
 * */
public class Art_BuyerType
{
    /** 皮具 */
    public const int BUYER_TYPE_LEATHER = 1;
    /** 陶艺 */
    public const int BUYER_TYPE_DISH = 2;
    /** 煤品 */
    public const int BUYER_TYPE_COAL = 3;
    /** 阿姨 */
    public const int BUYER_TYPE_AUNTY = 4;
    /** 投资 */
    public const int BUYER_TYPE_GOLD = 5;
    /** 城市 */
    public const int BUYER_TYPE_CITY = 6;
}


/*
 * 卖出的地产类型
 * */
public class Art_SellerType
{
    /**
     * 紫色 庞老伯
     * */
    public const int SELLER_TYPE_PURPLE = 0;
    /** 蓝色 泰远 */
    public const int SELLER_TYPE_BLUE = 1;
    /** 白色 白梨园 */
    public const int SELLER_TYPE_WHITE = 2;
    /** 黄色 黄土 */
    public const int SELLER_TYPE_YELLOW = 3;
    /** 绿色 宝绿 */
    public const int SELLER_TYPE_GREEN = 4;
}

public class GameRecoverData
{
    public int currentPlayerId;
    public int[] currentCardNo;
    public List<Art_PlayerInfo> players;
    
    public List<TableCardInfo> artRanking; 
    public bool isUnion;
    
    public int currentAuctionWay;
    
    public int currentPrice;
    public int currentAuctionSeason;
    
    public int playerId;
    
    public int timeLeft;
    
    /// <summary>
    /// Like currentCardNo, players and artRanking, this starts null until it is assigned.
    /// </summary>
    public Dictionary<string, int> biddingMap;
    public int unionInitiator;
    public int auctionInitiator;
    public bool isMovie;
}
