/*
 * Timed in-game UI behaviour is checked here: the bonus background hiding itself, the event
 * button's frame loop, and buff icons whose gauge drains before their multiplier resets. Time only
 * moves through "wait" commands.
 */
using UnityEngine;
using Xunit;

public class GameUITests : SceneTest
{
    [Fact]
    public void BonusBackgroundHidesItselfTwoSecondsAfterShown()
    {
        run("call bonusBg SetActive true", "call bonusBg showBonusBg", "wait 1");
        Assert.True(shown("bonusBg"));
        // The background is still shown at 1s and gone at 2.5s, which brackets the two-second
        // hide.
        run("wait 1.5");
        Assert.False(shown("bonusBg"));
    }

    [Fact]
    public void EventButtonPlaysItsFramesAndReplaysThemEvery3_5Seconds()
    {
        // The frames are sampled at 0.04s, 0.2s, 3.2s and 3.56s, so the return to frame one shows
        // the loop restarting after 3.5s.
        run("wait 0.04");
        Assert.Equal("ui_event_button_1", spriteOf("eventButton"));
        run("wait 0.16");
        Assert.Equal("ui_event_button_2", spriteOf("eventButton"));
        run("wait 3");
        Assert.Equal("ui_event_button_4", spriteOf("eventButton"));
        run("wait 0.36");
        Assert.Equal("ui_event_button_1", spriteOf("eventButton"));
    }

    [Fact]
    public void CoinBuffGaugeDrainsThenTheMultiplierComesOff()
    {
        run("set buffCoin.maxTime 3", "set buffCoin.multipleCount 2", "set multipleCoin 2",
            "call coinBuffIcon SetActive true", "call coinBuffIcon initBuffIcon COINx2", "wait 1.5");
        // With maxTime 3, half the time has passed at 1.5s, so a fill near 0.5 shows the gauge
        // tracks the remaining fraction.
        Assert.InRange(GameObject.Find("coinBuffIconGauge").GetComponent<UISprite>().fillAmount, 0.45f, 0.55f);
        run("wait 1.7");
        Assert.False(shown("coinBuffIcon"));
        Assert.Equal(1, Singleton<UserData>.Instance.multipleCoin);
        Assert.Equal(1, Singleton<GameData>.Instance.buffCoin.multipleCount);
        Assert.Equal("COIN x1 PET x1", textOf("gameUI"));
    }

    [Theory]
    [InlineData("COINx2", "ui_buff_coin1", 1, 2)]
    [InlineData("PETx2", "ui_buff_pet1", 2, 1)]
    [InlineData("PETx3", "ui_buff_pet2", 2, 1)]
    [InlineData("PETx4", "ui_buff_pet3", 2, 1)]
    [InlineData("PETx5", "ui_buff_pet4", 2, 1)]
    public void EachBuffShowsItsIconAndTakesOffOnlyItsOwnMultiplier(string buffType, string icon, int multipleCoin, int multiplePet)
    {
        run("set buffCoin.maxTime 3", "set buffCoin.multipleCount 2", "set multipleCoin 2",
            "set buffPet.maxTime 3", "set buffPet.multipleCount 2", "set multiplePet 2",
            "call petBuffIcon SetActive true", "call petBuffIcon initBuffIcon " + buffType);
        Assert.Equal(icon, spriteOf("petBuffIcon"));
        // A wait of 3.2s runs past the 3s maxTime that both buffs are given.
        run("wait 3.2");
        Assert.Equal(multipleCoin, Singleton<UserData>.Instance.multipleCoin);
        Assert.Equal(multiplePet, Singleton<UserData>.Instance.multiplePet);
    }
}
