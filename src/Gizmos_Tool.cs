/*
 * Works out, for a card-building game, whether a player can pay a card's cost, and which balls and
 * exchange-card uses make up that payment. Both methods run the same first steps. They cut the
 * cost by the player's discount counters, sort the player's exchange cards into per-color consume
 * and produce queues, load the held ball counts, and pick one concrete color when the card accepts
 * any color. ComputePlayerCanBuildCard then simulates conversions and answers only yes or no.
 * ComputePlayerBuildCardPayBalls records each card use and the balls to hand over. Colors are
 * coded 1 to 4, with 5 meaning any color, and the lists index them 0 to 3.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Both methods only read the player and card they are given. Every queue and counter they change
/// is a local list built fresh for each call.
/// </summary>
public static class Gizmos_Tool
{
    /// <summary>
    /// 计算玩家能否购买卡牌
    /// </summary>
    /// <param name="playerBean">玩家数据</param>
    /// <param name="cardBean">卡牌数据</param>
    /// <returns></returns>
    public static bool ComputePlayerCanBuildCard(Gizmos_PlayerBean playerBean, Gizmos_CardBean cardBean, bool isSearch, bool isSimple)
    {
        //获得卡牌的花费
        int payNum = cardBean.payNum;
        //如果卡牌是一级卡牌 且 玩家有免费建造一级卡牌技能
        if (cardBean.level == 1 && playerBean.enableFreeBuildCard1Num > 0)
        {
            //花费设为0
            payNum = 0;
        }

        //如果建造搜索对应卡牌技能有效
        if (payNum > 0 && isSearch)
        {
            //如果建造搜索对应卡牌技能白给的费用大于了卡牌的花费
            if (playerBean.enableBuildSearchCardMinus1BallNum > payNum)
            {
                //花费设为0
                payNum = 0;
            }
            else//否则
            {
                //花费扣除对应的费用
                payNum -= playerBean.enableBuildSearchCardMinus1BallNum;
            }
        }
        //如果建造对应出牌规则卡牌技能有效
        if (payNum > 0 && playerBean.wantCards.Contains(cardBean))
        {
            //如果建造对应出牌规则白给的费用大于了卡牌的花费
            if (playerBean.enableBuildOrderCardMinus1BallNum > payNum)
            {
                //花费设为0
                payNum = 0;
            }
            else//否则
            {
                //花费扣除对应的费用
                payNum -= playerBean.enableBuildOrderCardMinus1BallNum;
            }
        }
        //如果卡牌是二级卡牌 且 建造二级卡牌技能有效
        if (payNum > 0 && cardBean.level == 2)
        {
            //如果建造二级卡牌白给的费用大于了卡牌的花费
            if (playerBean.enableBuildCard2Minus1BallNum > payNum)
            {
                //花费设为0
                payNum = 0;
            }
            else//否则
            {
                //花费扣除对应的费用
                payNum -= playerBean.enableBuildCard2Minus1BallNum;
            }
        }

        //对应4种购买类型的饮用技能数量
        List<List<Gizmos_CardBean>> consumes = new List<List<Gizmos_CardBean>>()
        {
            new List<Gizmos_CardBean>(),
            new List<Gizmos_CardBean>(),
            new List<Gizmos_CardBean>(),
            new List<Gizmos_CardBean>(),
        };

        //对应4种购买类型的生产技能数量
        List<List<Gizmos_CardBean>> produces = new List<List<Gizmos_CardBean>>()
        {
            new List<Gizmos_CardBean>(),
            new List<Gizmos_CardBean>(),
            new List<Gizmos_CardBean>(),
            new List<Gizmos_CardBean>(),
        };
        //循环玩家手中的所有交换技能卡牌
        foreach (var temCardBean in playerBean.exchangeCards)
        {
            // Each entry of a card's exchange list is sorted on its own, so a card with several
            // entries can end up in more than one queue. An entry that takes any color goes to the
            // head of all four consume queues. One that takes a set color and gives any color is a
            // consume entry for that color. One that gives a set color is a produce entry.
            Gizmos_ExchangeCardSkillBean skillExchange = temCardBean.exchangeCardSkillBean;
            //循环交换技能
            foreach (var item in skillExchange.exchangeList)
            {
                //如果输入类型是万能球 就插入到所有类型的头部
                if (item.fromColor == 5)
                {
                    //插入到头部
                    consumes[0].Insert(0, temCardBean);
                    // The same card object sits in all four consume queues. Later steps remove a
                    // used card from every queue, so an any-color card is spent at most once.
                    consumes[1].Insert(0, temCardBean);
                    consumes[2].Insert(0, temCardBean);
                    consumes[3].Insert(0, temCardBean);
                }
                else//不是万能是生产技能
                {
                    //技能输入颜色
                    int skillFromColor = item.fromColor - 1;
                    //如果输出颜色是万能
                    if (item.toColor == 5)
                    {
                        // Queue order decides which cards are spent first, because later steps
                        // always take the head of a queue. Entries giving two balls, and the first
                        // entry for a color, go to the tail; the rest are placed by scanning from
                        // the tail.
                        if (item.toNum == 2 || consumes[skillFromColor].Count == 0)
                        { //如果输出数量是2 或者 对应可使用球数量为0 则直接添加到对应尾部
                            consumes[skillFromColor].Add(temCardBean);
                        }
                        else //否则从尾部开始找
                        {
                            //从对应可使用球的末端开始
                            for (int k = consumes[skillFromColor].Count - 1; k > -1; k--)
                            {
                                //获得遍历到的消耗交换卡牌
                                Gizmos_CardBean consumeExchangeCardBean = consumes[skillFromColor][k];
                                // The scan stops at the first card from the tail whose first entry
                                // does not give two balls, or at the head, and inserts before it.
                                // Example: queue [A(2), B(1), C(2)] with a new card D checks C,
                                // then B, and yields [A, D, B, C].
                                if (consumeExchangeCardBean.exchangeCardSkillBean.exchangeList[0].toNum != 2 || k == 0)
                                {
                                    //插入到对应位置
                                    consumes[skillFromColor].Insert(k, temCardBean);
                                    break;
                                }
                            }
                        }
                    }
                    else//产出其他颜色球的技能
                    {
                        //直接添加到生产队列
                        produces[skillFromColor].Add(temCardBean);
                    }
                }
            }
        }
        //玩家可以消耗技能组
        List<List<int>> consumeSkills = new List<List<int>>()
        {
            new List<int>() { 0, 0 },
            new List<int>() { 0, 0 },
            new List<int>() { 0, 0 },
            new List<int>() { 0, 0 },
        };
        //玩家选择出来的消耗技能组
        consumeSkills[0][1] = playerBean.black;
        // Slot 1 of each pair holds the player's own balls of that color, and slot 0 holds balls
        // gained during this simulation. Spending takes from slot 0 first, so the player's own
        // count falls only once gained balls are gone.
        consumeSkills[1][1] = playerBean.blue;
        consumeSkills[2][1] = playerBean.yellow;
        consumeSkills[3][1] = playerBean.red;

        //卡牌购买类型
        int CardPayType = cardBean.payColor;
        //卡牌购买类型为万能购买
        if (CardPayType == 5)
        {
            //选择一个可用数量最多的购买类型
            int typeBlack = consumeSkills[0][1] + produces[0].Count + consumes[1].Count + consumes[2].Count + consumes[3].Count;
            // Each score counts the held balls and produce cards of one color, plus the consume
            // cards queued under the other three colors, which could all turn into that color.
            int typeBlue = consumeSkills[1][1] + produces[1].Count + consumes[0].Count + consumes[2].Count + consumes[3].Count;
            int typeYellow = consumeSkills[2][1] + produces[2].Count + consumes[0].Count + consumes[1].Count + consumes[3].Count;
            int typeRed = consumeSkills[3][1] + produces[3].Count + consumes[0].Count + consumes[1].Count + consumes[2].Count;

            int type = 1;
            // Ties go to the earlier color: black wins any tie it is in, blue beats yellow and red
            // on ties, and yellow beats red. Example: black 2, blue 3, yellow 3, red 1 gives type
            // 2.
            if (typeBlue > typeBlack && typeBlue >= typeYellow && typeBlue >= typeRed)
            {
                type = 2;
            }
            else if (typeYellow > typeBlack && typeYellow > typeBlue && typeYellow >= typeRed)
            {
                type = 3;
            }
            else if (typeRed > typeBlack && typeRed > typeBlue && typeRed > typeYellow)
            {
                type = 4;
            }
            // From here on the card is treated as costing balls of this single color.
            CardPayType = type;
        }

        //购买类型索引
        int payIndex = CardPayType - 1;

        //如果不是简单计算
        if (!isSimple)
        {
            //非购买类型队列
            List<int> notInCardPayTypes = new List<int>()
            {
               0,1,2,3
            };

            //移除购买类型
            notInCardPayTypes.Remove(payIndex);
            //循环非购买类型
            foreach (var notPayType in notInCardPayTypes)
            {
                //计算非购买类型消耗的技能卡牌
                int consumeNum = 0;
                // This sums what the queued consume cards of this color could give, reading only
                // the first exchange entry of each card.
                foreach (var consumeCardBean in consumes[notPayType])
                {
                    consumeNum += consumeCardBean.exchangeCardSkillBean.exchangeList[0].toNum;
                }
                //如果当前非购买类型可消耗的技能卡牌数超过了自己当前的拥有量
                bool breakFirst = false;
                // Produce cards of this color are run to top it up. consumeNum is not recomputed,
                // so the loop goes on while own plus gained balls stay below it, a produce card is
                // left, and the last pass made progress.
                while ((consumeNum > consumeSkills[notPayType][0] + consumeSkills[notPayType][1] && produces[notPayType].Count > 0 && !breakFirst))
                {
                    // Set before each pass, so a pass that finds nothing to do ends the loop.
                    breakFirst = true;
                    //如果对应种类的球的数量大于1
                    if (consumeSkills[notPayType][0] + consumeSkills[notPayType][1] > 1)
                    {
                        //删除第一个生产技能
                        produces[notPayType].RemoveAt(0);

                        //给予2个球
                        consumeSkills[notPayType][0] += 2;
                        // The loop goes on with the next produce skill while the outputs still
                        // need more balls.
                        breakFirst = false;
                        continue;
                    }
                    else//否则
                    {
                        //响应球列表
                        List<int> otherBalls = new List<int>()
                        {
                               0,1,2,3
                        };

                        //移除当前类型
                        otherBalls.Remove(notPayType);
                        // With at most one ball of this color, the code looks for another color
                        // that still has consume cards and balls. It spends one ball there, drops
                        // that color's head consume card from every queue, then runs a produce
                        // card here for two balls.
                        foreach (var other in otherBalls)
                        {
                            //如果对应类型球还有消耗技能卡牌且玩家有此类型的球
                            if (consumes[other].Count > 0 && consumeSkills[other][0] + consumeSkills[other][1] > 0)
                            {
                                if (consumeSkills[other][0] > 0)
                                {
                                    consumeSkills[other][0]--;
                                }
                                else
                                {
                                    consumeSkills[other][1]--;
                                }

                                //删除对应技能
                                Gizmos_CardBean temExchanceCardBean = consumes[other][0];
                                consumes[0].Remove(temExchanceCardBean);
                                consumes[1].Remove(temExchanceCardBean);
                                consumes[2].Remove(temExchanceCardBean);
                                consumes[3].Remove(temExchanceCardBean);

                                //删除第一个生产技能
                                produces[notPayType].RemoveAt(0);

                                //给予2个球
                                consumeSkills[notPayType][0] += 2;
                                // Progress was made, so the loop may try again; if no other color
                                // qualified, breakFirst stays true and the loop ends.
                                breakFirst = false;
                                break;
                            }
                        }
                    }
                }
            }
        }

        //循坏另外的购买类型
        //响应球列表
        List<int> onewayConsumeBalls = new List<int>()
        {
               0,1,2,3
        };

        //移除购买类型
        onewayConsumeBalls.Remove(payIndex);
        // Consume cards of each non-pay color are now spent head first, turning that color into
        // the pay color. The count is taken up front because used cards leave the queue.
        foreach (var notPayType in onewayConsumeBalls)
        {
            //获得对应类型的消耗队列数量
            int consumeTypeNum = consumes[notPayType].Count;
            //体验倍数
            for (int i = 0; i < consumeTypeNum; i++)
            {
                //如果对应类型的球的数量大于0
                if (consumeSkills[notPayType][0] + consumeSkills[notPayType][1] > 0)
                {
                    //计算体验倍数
                    Gizmos_CardBean oneWayCard = consumes[notPayType][0];
                    //消耗技能有效体验时间 当白给为2时，则体验2倍时间，最后完全不足就去除
                    int delayTime = 1;
                    // A card whose first entry takes 2 balls is used twice when at least 2 balls
                    // remain; delayTime is decided again for every card.
                    if (oneWayCard.exchangeCardSkillBean.exchangeList[0].fromNum == 2 && consumeSkills[notPayType][0] + consumeSkills[notPayType][1] > 1)
                    {
                        // Example: with 3 black balls and a black card whose first entry takes 2,
                        // delayTime is 2, black falls to 1 and the pay color gains 2.
                        delayTime = 2;
                    }

                    //对应体验倍率消耗同等时间
                    for (int j = 0; j < delayTime; j++)
                    {
                        //如果对应类型的白球存量大于0
                        if (consumeSkills[notPayType][0] > 0)
                        {
                            // Gained balls go first, so slot 1 drops only when nothing gained is
                            // left.
                            consumeSkills[notPayType][0]--;
                        }
                        else//没有白球就消耗黑球
                        {
                            consumeSkills[notPayType][1]--;
                        }
                    }

                    //交易当前类型的球
                    //minus1 增加对应类型的白球
                    consumeSkills[payIndex][0] += delayTime;

                    //删除对应技能
                    consumes[0].Remove(oneWayCard);
                    consumes[1].Remove(oneWayCard);
                    consumes[2].Remove(oneWayCard);
                    consumes[3].Remove(oneWayCard);
                }
                else//当前类型的所有球都消耗完
                {
                    // Consume cards are usable only while their color has balls, so the rest of
                    // this queue is left unused.
                    break;
                }
            }
        }

        //使用生产消耗技能
        int produceNum = produces[payIndex].Count;

        // Each produce card of the pay color adds one ball net. With a gained ball present it adds
        // one; otherwise it trades one own ball for two gained. The count is fixed first since
        // used cards are removed, and the loop stops once the pay color has no balls.
        for (int i = 0; i < produceNum; i++)
        {
            //获得生产技能
            Gizmos_CardBean produceCardBean = produces[payIndex][0];

            //如果对应类型的球的数量大于0
            if (consumeSkills[payIndex][0] + consumeSkills[payIndex][1] > 0)
            {
                //如果对应类型的白球存量大于0
                if (consumeSkills[payIndex][0] > 0)
                {
                    //增加对应类型的白球
                    consumeSkills[payIndex][0]++;
                }
                else//没有白球就消耗黑球
                {
                    //增加白球
                    consumeSkills[payIndex][0] += 2;

                    //减少黑球
                    consumeSkills[payIndex][1]--;
                }
                //删除对应技能
                produces[0].Remove(produceCardBean);
                produces[1].Remove(produceCardBean);
                produces[2].Remove(produceCardBean);
                produces[3].Remove(produceCardBean);
            }
            else
            {
                break;
            }
        }
        // Own plus gained pay-color balls are compared with the discounted cost. Example: cost 3
        // with 1 own blue and 2 gained blue returns true.
        return consumeSkills[payIndex][0] + consumeSkills[payIndex][1] >= payNum;
    }

    /// <summary>
    /// 计算玩家建造卡牌需要支付的球信息
    /// </summary>
    /// <param name="playerBean">玩家数据</param>
    /// <param name="cardBean">卡牌数据</param>
    /// <param name="isSearch">是否搜索</param>
    /// <returns></returns>
    public static Gizmos_PayBallActionBean ComputePlayerBuildCardPayBalls(Gizmos_PlayerBean playerBean, Gizmos_CardBean cardBean, bool isSearch)
    {
        //获得卡牌的花费
        int payNum = cardBean.payNum;
        //如果卡牌是一级卡牌 且 玩家有免费建造一级卡牌技能
        if (cardBean.level == 1 && playerBean.enableFreeBuildCard1Num > 0)
        {
            //花费设为0
            payNum = 0;
        }

        //如果建造搜索对应卡牌技能有效
        if (payNum > 0 && isSearch)
        {
            //如果建造搜索对应卡牌技能白给的费用大于了卡牌的花费
            if (playerBean.enableBuildSearchCardMinus1BallNum > payNum)
            {
                //花费设为0
                payNum = 0;
            }
            else//否则
            {
                //花费扣除对应的费用
                payNum -= playerBean.enableBuildSearchCardMinus1BallNum;
            }
        }
        //如果建造对应出牌规则卡牌技能有效
        if (payNum > 0 && playerBean.wantCards.Contains(cardBean))
        {
            //如果建造对应出牌规则白给的费用大于了卡牌的花费
            if (playerBean.enableBuildOrderCardMinus1BallNum > payNum)
            {
                //花费设为0
                payNum = 0;
            }
            else//否则
            {
                //花费扣除对应的费用
                payNum -= playerBean.enableBuildOrderCardMinus1BallNum;
            }
        }
        //如果卡牌是二级卡牌 且 建造二级卡牌技能有效
        if (payNum > 0 && cardBean.level == 2)
        {
            //如果建造二级卡牌白给的费用大于了卡牌的花费
            if (playerBean.enableBuildCard2Minus1BallNum > payNum)
            {
                //花费设为0
                payNum = 0;
            }
            else//否则
            {
                //花费扣除对应的费用
                payNum -= playerBean.enableBuildCard2Minus1BallNum;
            }
        }

        // payNum is now the cost after the discounts above, the same steps as in
        // ComputePlayerCanBuildCard, each clamping at zero. Example: cost 4 with search discount 1
        // and level-2 discount 2 leaves 1. The result collects plain balls to pay and the ordered
        // card uses.
        Gizmos_PayBallActionBean payBallActionBean = new Gizmos_PayBallActionBean()
        {
            payBalls = new List<int>(),
            useCardActions = new List<Gizmos_PayBallCardActionBean>()
        };

        //对应4种购买类型的饮用技能数量
        List<List<Gizmos_CardBean>> consumes = new List<List<Gizmos_CardBean>>()
        {
            new List<Gizmos_CardBean>(),
            new List<Gizmos_CardBean>(),
            new List<Gizmos_CardBean>(),
            new List<Gizmos_CardBean>(),
        };

        //对应4种购买类型的生产技能数量
        List<List<Gizmos_CardBean>> produces = new List<List<Gizmos_CardBean>>()
        {
            new List<Gizmos_CardBean>(),
            new List<Gizmos_CardBean>(),
            new List<Gizmos_CardBean>(),
            new List<Gizmos_CardBean>(),
        };
        //循环玩家手中的所有交换技能卡牌
        foreach (var temCardBean in playerBean.exchangeCards)
        {
            // Sorting and queue order are the same as in ComputePlayerCanBuildCard, so both
            // methods build the same queues for the same player.
            Gizmos_ExchangeCardSkillBean skillExchange = temCardBean.exchangeCardSkillBean;
            //循环交换技能
            foreach (var item in skillExchange.exchangeList)
            {
                //如果输入类型是万能球 就插入到所有类型的头部
                if (item.fromColor == 5)
                {
                    //插入到头部
                    consumes[0].Insert(0, temCardBean);
                    consumes[1].Insert(0, temCardBean);
                    consumes[2].Insert(0, temCardBean);
                    consumes[3].Insert(0, temCardBean);
                }
                else//不是万能是生产技能
                {
                    //技能输入颜色
                    int skillFromColor = item.fromColor - 1;
                    //如果输出颜色是万能
                    if (item.toColor == 5)
                    {
                        if (item.toNum == 2 || consumes[skillFromColor].Count == 0)
                        { //如果输出数量是2 或者 对应可使用球数量为0 则直接添加到对应尾部
                            consumes[skillFromColor].Add(temCardBean);
                        }
                        else //否则从尾部开始找
                        {
                            //从对应可使用球的末端开始
                            for (int k = consumes[skillFromColor].Count - 1; k > -1; k--)
                            {
                                //获得遍历到的消耗交换卡牌
                                Gizmos_CardBean consumeExchangeCardBean = consumes[skillFromColor][k];
                                if (consumeExchangeCardBean.exchangeCardSkillBean.exchangeList[0].toNum != 2 || k == 0)
                                {
                                    //插入到对应位置
                                    consumes[skillFromColor].Insert(k, temCardBean);
                                    break;
                                }
                            }
                        }
                    }
                    else//产出其他颜色球的技能
                    {
                        //直接添加到生产队列
                        produces[skillFromColor].Add(temCardBean);
                    }
                }
            }
        }
        //玩家可以消耗技能组
        List<List<int>> consumeSkills = new List<List<int>>()
        {
            new List<int>() { 0, 0 },
            new List<int>() { 0, 0 },
            new List<int>() { 0, 0 },
            new List<int>() { 0, 0 },
        };
        //玩家选择出来的消耗技能组
        consumeSkills[0][1] = playerBean.black;
        // Same layout as in the check: slot 1 holds own balls and slot 0 holds balls gained by
        // conversions.
        consumeSkills[1][1] = playerBean.blue;
        consumeSkills[2][1] = playerBean.yellow;
        consumeSkills[3][1] = playerBean.red;

        //卡牌购买类型
        int CardPayType = cardBean.payColor;
        //卡牌购买类型为万能购买
        if (CardPayType == 5)
        {
            //选择一个可用数量最多的购买类型
            int typeBlack = consumeSkills[0][1] + produces[0].Count + consumes[1].Count + consumes[2].Count + consumes[3].Count;
            // Same color choice as the check, so a card of any color is paid in the color the
            // check judged by.
            int typeBlue = consumeSkills[1][1] + produces[1].Count + consumes[0].Count + consumes[2].Count + consumes[3].Count;
            int typeYellow = consumeSkills[2][1] + produces[2].Count + consumes[0].Count + consumes[1].Count + consumes[3].Count;
            int typeRed = consumeSkills[3][1] + produces[3].Count + consumes[0].Count + consumes[1].Count + consumes[2].Count;

            int type = 1;
            if (typeBlue > typeBlack && typeBlue >= typeYellow && typeBlue >= typeRed)
            {
                type = 2;
            }
            else if (typeYellow > typeBlack && typeYellow > typeBlue && typeYellow >= typeRed)
            {
                type = 3;
            }
            else if (typeRed > typeBlack && typeRed > typeBlue && typeRed > typeYellow)
            {
                type = 4;
            }
            CardPayType = type;
        }

        //购买类型索引
        int payIndex = CardPayType - 1;

        //能使用的购买类型的消耗技能总数
        int payTypeCanUseBallNum = 0;
        // Only the player's own balls of the pay color count here; cards are looked at only when
        // these fall short of the cost.
        switch (CardPayType)
        {
            case 1:
                payTypeCanUseBallNum = playerBean.black;
                break;
            case 2:
                payTypeCanUseBallNum = playerBean.blue;
                break;
            case 3:
                payTypeCanUseBallNum = playerBean.yellow;
                break;
            case 4:
                payTypeCanUseBallNum = playerBean.red;
                break;
            default:
                break;
        }
        //如果卡牌费用大于当前购买类型的消耗技能数量
        if (payNum > payTypeCanUseBallNum)
        {
            //计算必须使用的消耗技能
            //非购买类型队列
            List<int> notInCardPayTypes = new List<int>()
            {
               0,1,2,3
            };
            //从非购买队列中删除购买队列
            notInCardPayTypes.Remove(payIndex);
            // Non-pay colors are tried in the order black, blue, yellow, red, skipping the pay
            // color. Each stops once pay-color balls reach the cost. There is no produce-card
            // top-up of input colors here, unlike the full check.
            foreach (var notPayType in notInCardPayTypes)
            {
                //使用非购买类型的消耗技能卡牌转换成购买类型的球 直到球足够或消耗技能卡牌为0或对应类型的球为0
                while (payNum > consumeSkills[payIndex][0] + consumeSkills[payIndex][1] && consumes[notPayType].Count > 0 && consumeSkills[notPayType][0] + consumeSkills[notPayType][1] > 0)
                {
                    // Each use is recorded with the card's index in exchangeCards, the color
                    // spent, the pay color, and how many times the card ran.
                    Gizmos_CardBean consumeCardBean = consumes[notPayType][0];
                    //默认可以转化的技能组数量为1
                    int delayTime = 1;
                    //如果转化的技能卡牌输入球为两个就需要判断技能可以用多少次
                    if (consumeCardBean.exchangeCardSkillBean.exchangeList[0].fromNum == 2 && consumeSkills[notPayType][0] + consumeSkills[notPayType][1] > 1)
                    {
                        delayTime = 2;
                    }

                    //对应体验倍率消耗同等时间
                    for (int j = 0; j < delayTime; j++)
                    {
                        //如果对应类型的白球存量大于0
                        if (consumeSkills[notPayType][0] > 0)
                        {
                            consumeSkills[notPayType][0]--;
                        }
                        else//没有白球就消耗黑球
                        {
                            consumeSkills[notPayType][1]--;
                        }
                    }

                    //增加对应类型的白球
                    consumeSkills[payIndex][0] += delayTime;

                    //记录卡牌
                    payBallActionBean.useCardActions.Add(new Gizmos_PayBallCardActionBean() { cardIndex = playerBean.exchangeCards.IndexOf(consumeCardBean), useBall = notPayType + 1, toBall = CardPayType, num = delayTime });

                    //删除对应技能
                    consumes[0].Remove(consumeCardBean);
                    consumes[1].Remove(consumeCardBean);
                    consumes[2].Remove(consumeCardBean);
                    consumes[3].Remove(consumeCardBean);
                }
            }

            //使用购买类型的所有生产技能卡牌
            while (produces[payIndex].Count > 0)
            {
                // Every produce card of the pay color is used here, whether or not more balls are
                // still needed. Each use is recorded with useBall set to the pay color and toBall
                // and num left at their defaults.
                Gizmos_CardBean produceCardBean = produces[payIndex][0];
                //删除对应技能
                produces[0].Remove(produceCardBean);
                produces[1].Remove(produceCardBean);
                produces[2].Remove(produceCardBean);
                produces[3].Remove(produceCardBean);

                //如果对应类型的白球存量大于0
                if (consumeSkills[payIndex][0] > 0)
                {
                    //增加白球
                    consumeSkills[payIndex][0]++;
                }
                else//没有白球就消耗黑球
                {
                    //减少黑球
                    consumeSkills[payIndex][1]--;
                    //增加白球
                    consumeSkills[payIndex][0] += 2;
                }
                //记录卡牌
                payBallActionBean.useCardActions.Add(new Gizmos_PayBallCardActionBean() { cardIndex = playerBean.exchangeCards.IndexOf(produceCardBean), useBall = CardPayType });
            }

            // Color codes 1 to 4 are used here rather than indexes, because payBalls stores codes.
            List<int> notPayTypes = new List<int>()
            {
            1,2,3,4
            };

            //移除购买类型
            notPayTypes.Remove(CardPayType);
            //循环其他类型的消耗技能消耗消耗球
            foreach (var type in notPayTypes)
            {
                switch (type)
                {
                    case 1:
                        // Own balls that went into conversions show up as the drop from the
                        // player's count to slot 1, and that many balls of the color are added to
                        // the payment.
                        for (int i = 0; i < playerBean.black - consumeSkills[0][1]; i++)
                        {
                            payBallActionBean.payBalls.Add(1);
                        }
                        break;
                    case 2:
                        for (int i = 0; i < playerBean.blue - consumeSkills[1][1]; i++)
                        {
                            payBallActionBean.payBalls.Add(2);
                        }
                        break;
                    case 3:
                        for (int i = 0; i < playerBean.yellow - consumeSkills[2][1]; i++)
                        {
                            payBallActionBean.payBalls.Add(3);
                        }
                        break;
                    case 4:
                        for (int i = 0; i < playerBean.red - consumeSkills[3][1]; i++)
                        {
                            payBallActionBean.payBalls.Add(4);
                        }
                        break;
                    default:
                        break;
                }
            }

            //计算购买类型消耗球数量
            for (int i = 0; i < payNum - consumeSkills[payIndex][0]; i++)
            {
                // Pay-color balls still owed are the cost less the gained ones, and none are added
                // if gained balls cover it. Example: cost 2, 1 own blue as pay color, 2 black and
                // one black card taking 1. One conversion spends a black and gains a blue, giving
                // payBalls [1, 2].
                payBallActionBean.payBalls.Add(CardPayType);
            }
        }
        else//普通购买就看玩家的球列队
        {
            // When own balls of the pay color cover the cost, the payment is that many balls of
            // the pay color and no card is used.
            for (int i = 0; i < payNum; i++)
            {
                payBallActionBean.payBalls.Add(CardPayType);
            }
        }

        // On the plain path useCardActions stays empty.
        return payBallActionBean;
    }
}
