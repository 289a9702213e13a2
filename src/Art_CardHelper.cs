/*
 * Holds the full card table as colon-separated text records and serves parsed Art_Card_Data by
 * card ID. Instance returns one lazily created helper. Init parses every record through
 * ParseCardData into a static dictionary keyed by ID, and GetCardDataByID reads from that
 * dictionary, so Init must run before any lookup.
 */
using System.Collections.Generic;

public class Art_CardHelper
{

    //存储所有卡片上的信息,卡牌顺序，卡牌姓名，卡牌类型
    private string[] cards_info = new string[]{
            "1:0:登科地产:1",
            "2:0:登科地产:1",
            "3:0:登科地产:1",
            "4:0:登科地产:2",
            "5:0:登科地产:2",
            "6:0:登科地产:2",
            "7:0:登科地产:3",
            "8:0:登科地产:3",
            "9:0:登科地产:4",
            "10:0:登科地产:4",
            "11:0:登科地产:5",
            "12:0:登科地产:5",
            "101:1:泰远地产:1",
            "102:1:泰远地产:1",
            "103:1:泰远地产:1",
            "104:1:泰远地产:2",
            "105:1:泰远地产:2",
            "106:1:泰远地产:3",
            "107:1:泰远地产:3",
            "108:1:泰远地产:3",
            "109:1:泰远地产:4",
            "110:1:泰远地产:4",
            "111:1:泰远地产:4",
            "112:1:泰远地产:5",
            "113:1:泰远地产:5",
            "201:2:白梨园地产:1",
            "202:2:白梨园地产:1",
            "203:2:白梨园地产:1",
            "204:2:白梨园地产:2",
            "205:2:白梨园地产:2",
            "206:2:白梨园地产:2",
            "207:2:白梨园地产:3",
            "208:2:白梨园地产:3",
            "209:2:白梨园地产:3",
            "210:2:白梨园地产:4",
            "211:2:白梨园地产:4",
            "212:2:白梨园地产:4",
            "213:2:白梨园地产:5",
            "214:2:白梨园地产:5",
            "301:3:黄土地产:1",
            "302:3:黄土地产:1",
            "303:3:黄土地产:1",
            "304:3:黄土地产:2",
            "305:3:黄土地产:2",
            "306:3:黄土地产:2",
            "307:3:黄土地产:3",
            "308:3:黄土地产:3",
            "309:3:黄土地产:3",
            "310:3:黄土地产:4",
            "311:3:黄土地产:4",
            "312:3:黄土地产:4",
            "313:3:黄土地产:5",
            "314:3:黄土地产:5",
            "315:3:黄土地产:5",
            "401:4:宝绿地产:1",
            "402:4:宝绿地产:1",
            "403:4:宝绿地产:1",
            "404:4:宝绿地产:1",
            "405:4:宝绿地产:2",
            "406:4:宝绿地产:2",
            "407:4:宝绿地产:2",
            "408:4:宝绿地产:3",
            "409:4:宝绿地产:3",
            "410:4:宝绿地产:3",
            "411:4:宝绿地产:4",
            "412:4:宝绿地产:4",
            "413:4:宝绿地产:4",
            "414:4:宝绿地产:5",
            "415:4:宝绿地产:5",
            "416:4:宝绿地产:5"
        };

    private static Art_CardHelper instance;
    /// <summary>
    /// This is static and built only by Init. Before Init it is null, so lookups throw
    /// NullReferenceException; calling Init again replaces it with a fresh dictionary.
    /// </summary>
    private static Dictionary<int, Art_Card_Data> allCardDatas;

    /// <summary>
    /// The helper is created on the first call, with no lock.
    /// </summary>
    public static Art_CardHelper Instance()
    {
        if(instance == null)
        {
            instance = new Art_CardHelper();
        }
        return instance;
    }


    public void Init()
    {
        allCardDatas = new Dictionary<int, Art_Card_Data>();
        foreach (string cardStr in cards_info)
        {
            Art_Card_Data card = ParseCardData(cardStr);
            // Add throws ArgumentException on a repeated ID. The table's 70 IDs run 1–12, 101–113,
            // 201–214, 301–315 and 401–416, with the hundreds digit matching the type field.
            allCardDatas.Add(card.ID, card);
        }
    }

    public Art_Card_Data ParseCardData(string cardStr)
    {
        if (cardStr == null || cardStr.Equals(string.Empty))
        {
            return null;
        }

        Art_Card_Data card = new Art_Card_Data();
        // Records are laid out as ID:type:name:bidType, so "101:1:…:1" yields ID 101, type 1 and
        // bidType 1 (public bidding in Art_BidType). A record without exactly four fields still
        // returns a card, left at ID 0 with a null name. A non-numeric field makes int.Parse
        // throw.
        string[] cardArray = cardStr.Split(':');
        if (cardArray != null)
        {
            if (cardArray.Length == 4)
            {
                card.ID = int.Parse(cardArray[0]);
                card.type = int.Parse(cardArray[1]);
                card.name = cardArray[2];
                card.bidType = int.Parse(cardArray[3]);
            }
        }
        return card;
    }


    /// <summary>
    /// Throws KeyNotFoundException for an ID that is not in the table.
    /// </summary>
    public Art_Card_Data GetCardDataByID(int cardID)
    {
        return allCardDatas[cardID];
    }
}
