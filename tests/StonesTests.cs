/*
 * Plays scripted pointer events on the stones scene through TestHost.Run, then counts callback
 * lines in the returned output to check taps, long presses and clickability.
 */
using Xunit;

public class StonesTests
{
    [Fact]
    public void CardTellsTapFromLongPressAndCityCardOnlyWhenClickable()
    {
        string output = TestHost.Run("stones", @"enter Card
down Card
wait 0.2
up Card
down Card
wait 0.5
up Card
click CityCard
set CityCard:Stones.CityCard.clickable false
click CityCard");
        // The 0.2 s hold gives the tap and the 0.5 s hold gives the long press.
        Assert.Equal(1, Count(output, "clickCallBack(card 3)"));
        Assert.Equal(1, Count(output, "longTapCallBack(card 3)"));
        // The second click comes after clickable is set false, so only the first is expected to
        // report.
        Assert.Equal(1, Count(output, "clickCallBack(city card 5)"));
    }

    [Fact]
    public void CardSendsNoTapWhenReleasedOutsideOrAtTheLongPressEdge()
    {
        // Released after leaving the card: no tap. Held exactly 0.4 s: a long press, not a tap.
        string output = TestHost.Run("stones", @"enter Card
down Card
exit Card
up Card
enter Card
down Card
wait 0.4
up Card");
        Assert.DoesNotContain("clickCallBack(card", output);
        Assert.Equal(1, Count(output, "longTapCallBack(card 3)"));
    }

    private static int Count(string text, string part)
    {
        // Each removed match shortens the text by part.Length, so two matches of a 4-character
        // part shrink it by 8, giving 2.
        return (text.Length - text.Replace(part, "").Length) / part.Length;
    }
}
