/*
 * Turns the fixed building-card table into Cita_CardData objects, kept in a static dictionary by
 * ID, and builds the starting deck from them. InitCards must run before GetCardDataByID or
 * InitGameFreeCardids, because the dictionary is null until then.
 */
using System.Collections.Generic;

public class Cita_CardHelper
{
    //所有建筑卡牌: 编号:类型:花费:张数
    private string[] cards_info = new string[]{
            "1:0:2:3",
            "2:0:1:5",
            "3:0:3:3",
            "4:0:4:3",
            "5:0:5:2",
            "6:1:1:3",
            "7:1:3:4",
            "8:1:2:3",
            "9:1:3:3",
            "10:2:1:3",
            "11:2:2:3",
            "12:2:3:3",
            "13:2:5:2",
            "14:3:2:3",
            "15:3:3:3",
            "16:3:4:3",
            "17:3:5:2",
            "18:4:2:1",
            "19:4:4:1",
            "20:4:5:1",
            "21:4:5:1",
            "22:4:5:1",
            "23:4:3:1",
            "24:4:5:1",
            "25:4:5:1",
            "26:4:6:1",
            "27:4:4:1",
            "28:4:6:1",
            "29:4:6:1",
            "30:4:6:1"
        };

    private static Cita_CardHelper instance;
    private static Dictionary<int, Cita_CardData> allCardDatas;

    public static Cita_CardHelper Instance()
    {
        if (instance == null)
        {
            instance = new Cita_CardHelper();
        }
        return instance;
    }

    public void InitCards()
    {
        // A fresh dictionary on each call lets InitCards run again at every game start without
        // duplicate-key errors; a repeated ID inside the table itself would still make Add throw.
        allCardDatas = new Dictionary<int, Cita_CardData>();
        foreach (string cardStr in cards_info)
        {
            Cita_CardData card = ParseCardData(cardStr);
            allCardDatas.Add(card.ID, card);
        }
    }

    private Cita_CardData ParseCardData(string cardStr)
    {
        Cita_CardData card = new Cita_CardData();
        // For "2:0:1:5" the result is ID 2, type 0, cost 1 and 5 copies; a malformed field makes
        // int.Parse throw.
        string[] cardArray = cardStr.Split(':');
        card.ID = int.Parse(cardArray[0]);
        card.type = int.Parse(cardArray[1]);
        card.cost = int.Parse(cardArray[2]);
        card.num = int.Parse(cardArray[3]);
        return card;
    }

    public Cita_CardData GetCardDataByID(int cardID)
    {
        // Throws KeyNotFoundException for an ID that is not in the table.
        return allCardDatas[cardID];
    }

    //一局开始时的牌堆: 每种卡牌按张数放入
    public List<int> InitGameFreeCardids()
    {
        List<int> cardids = new List<int>();
        foreach (Cita_CardData card in allCardDatas.Values)
        {
            // Each ID is added num times, so the deck size is the sum of the counts column.
            for (int i = 0; i < card.num; i++)
            {
                cardids.Add(card.ID);
            }
        }
        return cardids;
    }
}
