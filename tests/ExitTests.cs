/*
 * Tests for the exit dialog and the exit promotion popup. Each test drives a freshly built scene
 * through text commands, advances time with "wait", and then checks labels, sprites, positions and
 * visibility. It also checks the console output that run collects and returns as one string.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ExitTests : SceneTest
{
    [Fact]
    public void ExitDialogSavesOnlyOnlineGoesBackToStartAndQuits()
    {
        run("call exitDialog SetActive true");
        Assert.Equal("Exit", textOf("exitTitle"));
        Assert.Equal("Do you want to quit the game?", textOf("exitDescription"));
        // Save is pressed first with no network, so no popup may appear. Only after reachability
        // is set to the local network does the same button show the save popup.
        run("set internetReachability NotReachable", "call exitDialog onSelectSaveButton");
        Assert.False(shown("savePopup"));
        run("set internetReachability ReachableViaLocalAreaNetwork", "call exitDialog onSelectSaveButton");
        Assert.True(shown("savePopup"));
        // No returns to the start UI and hides the dialog rather than quitting.
        run("call exitDialog onSelectNoButton");
        Assert.True(shown("startUI"));
        Assert.False(shown("exitDialog"));
        // Both commands' output is compared together, so Yes must print exactly one "quit" line
        // and "show" must add nothing here.
        Assert.Equal("quit\n", run("call exitDialog onSelectYesButton", "show"));
    }

    [Fact]
    public void ExitPromotionPlaysThePromotedGameAndOpensItsReviewPage()
    {
        run("call exitPromotionPopup SetActive true", "call exitPromotionPopup initExitPopup");
        // The animation timing is checked at three points: frame one right after init, frame two
        // at 0.2s, and frame one again at 1.7s total.
        Assert.Equal("ui_exit_train1", spriteOf("promotionAnimation"));
        run("wait 0.2");
        Assert.Equal("ui_exit_train2", spriteOf("promotionAnimation"));
        run("wait 1.5");
        Assert.Equal("ui_exit_train1", spriteOf("promotionAnimation"));
        // The download button must log the analytics event before opening the review page, and the
        // assertion checks that order.
        Assert.Equal("analytics: promotion exit_download\nreview page: market://details?id=com.pelrobex.InfiniteTrain\n",
            run("call exitPromotionPopup onSelectDownloadButton"));
        Assert.Equal("quit\n", run("call exitPromotionPopup onSelectYesButton", "show"));
    }

    [Theory]
    [InlineData(false, "INFINITE_TRAIN", "English", 120f, 10f, 405f, "ui_exit_train_title_en", "Exit")]
    [InlineData(true, "INFINITE_TEMPLE", "KOREAN", 0f, 200f, 595f, "ui_exit_temple_title_kr", "종료")]
    public void ExitPromotionLayoutFollowsTheIconFlag(bool isShowPromotion, string project, string language, float yesNoY, float promotionY, float titleY, string title, string titleText)
    {
        run("set IS_SHOW_EXIT_PROMOTION " + isShowPromotion, "set promotionProject " + project, "set LanguageType " + language,
            "call exitPromotionPopup SetActive true", "call exitPromotionPopup initExitPopup");
        // The y positions are read in the order of the names array and compared element by element
        // with the expected values.
        Assert.Equal(new[] { yesNoY, promotionY, titleY }, new[] { "yesNoPanel", "promotionPanel", "promotionTitleLabel" }.Select(name => GameObject.Find(name).transform.localPosition.y));
        Assert.Equal(title, spriteOf("promotionTitle"));
        Assert.Equal(titleText, textOf("promotionTitleLabel"));
        Assert.Equal(isShowPromotion, shown("savePanel"));
        Assert.Equal(isShowPromotion, shown("bg"));
        Assert.Equal(!isShowPromotion, shown("smallBg"));
    }

    [Fact]
    public void ExitPromotionNoIsIgnoredWhileOpeningThenClosesIt()
    {
        // No is pressed at 0s and again at 0.3s, and both presses must be ignored while the popup
        // is opening.
        run("call exitPromotionPopup SetActive true", "call exitPromotionPopup initExitPopup", "call exitPromotionPopup onSelectNoButton", "wait 0.3", "call exitPromotionPopup onSelectNoButton");
        Assert.True(shown("exitPromotionPopup"));
        Assert.True(Singleton<GameData>.Instance.isActiveExitPromotionPopup);
        // At 0.6s total, No finally closes the popup and clears the GameData flag.
        run("wait 0.3", "call exitPromotionPopup onSelectNoButton");
        Assert.False(shown("exitPromotionPopup"));
        Assert.False(Singleton<GameData>.Instance.isActiveExitPromotionPopup);
    }
}
