// The "stones" scene: a hand card (Stones.Card) and a city card (Stones.CityCard) on a canvas; their
// callbacks, which the game's table would set, print what they receive.
using UnityEngine;

public class StonesScene : SceneDef
{
    public override string Name { get { return "stones"; } }

    public override void Create(HostOptions options, HostSession session)
    {
        GameObject canvas = Build.Obj("Canvas");
        canvas.AddComponent<Canvas>();

        GameObject cardObj = Build.Obj("Card", canvas);
        cardObj.AddComponent<UnityEngine.UI.Image>();
        Stones.Card card = cardObj.AddComponent<Stones.Card>();
        card.index = 3;
        card.clickCallBack = c => session.Print("[callback] clickCallBack(card " + c.index + ")");
        card.longTapCallBack = c => session.Print("[callback] longTapCallBack(card " + c.index + ")");

        GameObject cityObj = Build.Obj("CityCard", canvas);
        cityObj.AddComponent<UnityEngine.UI.Image>();
        Stones.CityCard city = cityObj.AddComponent<Stones.CityCard>();
        city.index = 5;
        city.clickable = true;
        city.clickCallBack = c => session.Print("[callback] clickCallBack(city card " + c.index + ")");
    }
}
