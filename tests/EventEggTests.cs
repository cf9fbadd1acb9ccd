/*
 * Checks the daily egg event from end to end by feeding command lines to the scene, as the start
 * does, then reading back object states, printed output and UserData values. openEgg sets up a day
 * whose egg is not yet done and opens the hit popup, so most tests start from the same point. The
 * cases cover the popup's display, breaking an egg, closing early, each day's reward and egg
 * sprite, and the HP table.
 */
using UnityEngine;
using Xunit;

public class EventEggTests : SceneTest
{
    private static int eventData(GameData.EVENT_ID eventId)
    {
        return Singleton<UserData>.Instance.getEventData(eventId);
    }

    private static void openEgg(int date, int hp, int hammers)
    {
        // Setting the complete date one day behind the event date marks today's egg as not yet
        // broken.
        run("set EGG_EVENT_DATE " + date, "set EGG_EVENT_COMPLETE_DATE " + (date - 1), "set EGG_BROKEN_COUNT " + hp,
            "set GOLD_HAMMER " + hammers, "open egg", "call eggPopup onSelectBrokenEggButton");
    }

    [Fact]
    public void PopupShowsDaysDoneTodayTheEggAndTheHammers()
    {
        run("set EGG_EVENT_DATE 5", "set EGG_EVENT_COMPLETE_DATE 4", "set EGG_BROKEN_COUNT 15", "set GOLD_HAMMER 3", "open egg");
        string show = run("show");
        // With day 5 current and day 4 done, days 1 to 4 show complete and check, and day 5 shows
        // only on. Six spaces of indent mark a day's child under the popup.
        Assert.Contains("day4\n      complete\n      check\n    day5\n      on\n    day6\n", show);
        Assert.Contains("day1\n      complete\n      check\n", show);
        Assert.Equal("ui_event_image_egg_level_2_2", spriteOf("egg"));
        Assert.Equal("3", textOf("hammerLabel"));
        IPopupUI popup = GameObject.Find("eggPopup").GetComponent<EventEggPopupManager>();
        Assert.Contains(popup, Singleton<GameData>.Instance.popupUIList);
        run("call eggPopup onSelectClose");
        Assert.Empty(Singleton<GameData>.Instance.popupUIList);
    }

    [Fact]
    public void BreakingTodaysEggGivesTheRewardAndReadiesTheNextEgg()
    {
        // With two HP and three hammers, the first hit leaves 2 hammers and 1 HP. The second hit
        // breaks the egg, so its only output is the analytics line, and HP is reset to day 3's
        // value of 15.
        openEgg(2, 2, 3);
        run("call eggBrokenPopup onSelectHitButton");
        Assert.Equal("2", textOf("hammerLabel"));
        string output = run("call eggBrokenPopup onSelectHitButton");
        Assert.Equal("analytics: event egg, day 2\n", output);
        Assert.False(shown("eggPopup"));
        Assert.Equal("GEM x100", textOf("rewardPanel"));
        Assert.Equal(100, Singleton<UserData>.Instance.gem);
        Assert.Equal(2, eventData(GameData.EVENT_ID.EGG_EVENT_COMPLETE_DATE));
        Assert.Equal(15, eventData(GameData.EVENT_ID.EGG_BROKEN_COUNT));
        // Reopening on the same day, with the complete date now equal to it, shows the done cell
        // and the off button, and tapping no longer opens the hit popup.
        run("open egg", "call eggPopup onSelectBrokenEggButton");
        Assert.True(shown("completeCell"));
        Assert.Equal("ui_event_button_egg_off", spriteOf("brokenButton"));
        Assert.False(shown("eggBrokenPopup"));
    }

    [Fact]
    public void ClosingEarlyOnlyRefreshesTheEggAndAHitWithoutHammersDoesNothing()
    {
        // With one hammer against 10 HP, the second hit finds no hammer and changes nothing, so HP
        // stays at 9. Closing early then redraws the egg one crack further on without marking the
        // day done.
        openEgg(1, 10, 1);
        Assert.Equal("ui_event_image_egg_level_1_3", spriteOf("egg"));
        run("call eggBrokenPopup onSelectHitButton", "call eggBrokenPopup onSelectHitButton");
        Assert.Equal(9, eventData(GameData.EVENT_ID.EGG_BROKEN_COUNT));
        Assert.Equal(0, eventData(GameData.EVENT_ID.GOLD_HAMMER));
        run("call eggBrokenPopup onSelectCloseButton");
        Assert.False(shown("eggBrokenPopup"));
        Assert.True(shown("eggPopup"));
        Assert.Equal("ui_event_image_egg_level_1_2", spriteOf("egg"));
        Assert.Equal(0, eventData(GameData.EVENT_ID.EGG_EVENT_COMPLETE_DATE));
    }

    [Theory]
    [InlineData(1, "GOLD x1000", "1000 0 0 0")]
    [InlineData(2, "GEM x100", "0 100 0 0")]
    [InlineData(3, "CRYSTAL x20", "0 0 20 0")]
    [InlineData(4, "GOLD x1500", "1500 0 0 0")]
    [InlineData(5, "GEM x150", "0 150 0 0")]
    [InlineData(6, "CRYSTAL x40", "0 0 40 0")]
    [InlineData(7, "PET_COOKIE", "0 0 0 1")]
    public void EachDayGivesItsReward(int date, string reward, string holdings)
    {
        // With 1 HP, a single hit breaks the egg, so each row checks that day's reward, the
        // holdings it adds and the next day's HP.
        openEgg(date, 1, 1);
        run("call eggBrokenPopup onSelectHitButton");
        UserData userData = Singleton<UserData>.Instance;
        Assert.Equal(reward, textOf("rewardPanel"));
        Assert.Equal(holdings, userData.gold + " " + userData.gem + " " + userData.crystal + " " + userData.petList.Count);
        Assert.Equal(EventEggPopupManager.getEggHp(date + 1), eventData(GameData.EVENT_ID.EGG_BROKEN_COUNT));
    }

    [Theory]
    [InlineData(1, 10, "ui_event_image_egg_level_1_3")]
    [InlineData(1, 9, "ui_event_image_egg_level_1_2")]
    [InlineData(4, 10, "ui_event_image_egg_level_2_2")]
    [InlineData(4, 9, "ui_event_image_egg_level_2")]
    [InlineData(7, 45, "ui_event_image_egg_level_3_3")]
    public void EggTypeByDayAndCrackStageByHp(int date, int hp, string egg)
    {
        // No hammers are needed to see the egg; the sprite changes with the day and with the HP
        // left.
        openEgg(date, hp, 0);
        Assert.Equal(egg, spriteOf("egg"));
    }

    [Theory]
    [InlineData(0, 15)]
    [InlineData(3, 15)]
    [InlineData(4, 30)]
    [InlineData(7, 45)]
    public void EggHpByDay(int date, int hp)
    {
        // HP is 15 up to day 3, 30 on day 4 and 45 on day 7.
        Assert.Equal(hp, EventEggPopupManager.getEggHp(date));
    }
}
