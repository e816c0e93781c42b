/*
 * Checks the sliding and popping motion of the in-game sensor and info panels and of the start
 * page's item shop and tips. A method call starts each motion, and the test checks it after enough
 * ticks for it to finish, including calls made while a motion is still running. Anchored reads a
 * panel's anchored position.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PanelTests : GameTest
{
    static Vector2 Anchored(string path) { return ((RectTransform)Find(path).transform).anchoredPosition; }

    [Fact]
    public void SensorPanelSlidesOutAndBack()
    {
        // Ten steps of 0.05 s, each of which waits for the next frame after it (0.06 s at 50 frames a second).
        Run("call \"" + GAME + "Panel_Sensor\" Button_DinoSensor", "tick 0.6");
        // Slid out, the panel sits 90 units left and 90 up; a second press brings it back to the
        // origin.
        Assert.Equal(new Vector2(-90f, 90f), Anchored(GAME + "Panel_Sensor"));
        Run("call \"" + GAME + "Panel_Sensor\" Button_DinoSensor", "tick 0.6");
        Assert.Equal(Vector2.zero, Anchored(GAME + "Panel_Sensor"));

        // Pressed again halfway out, it turns back from where it is.
        Run("call \"" + GAME + "Panel_Sensor\" Button_DinoSensor", "tick 0.2", "call \"" + GAME + "Panel_Sensor\" Button_DinoSensor", "tick 0.6");
        Assert.Equal(Vector2.zero, Anchored(GAME + "Panel_Sensor"));
    }

    [Fact]
    public void InfoPanelSlidesAwayAndComesBackWithItsButton()
    {
        // Sliding away moves the panel 60 units up and reveals its button; Set_Enable then hides
        // the button at once.
        Run("call \"" + GAME + "Panel_Info\" Set_Disable", "tick 0.6");
        Assert.Equal(new Vector2(0f, 60f), Anchored(GAME + "Panel_Info"));
        Assert.True(Find(GAME + "Btn_Info").activeSelf);

        Run("call \"" + GAME + "Panel_Info\" Set_Enable");
        Assert.False(Find(GAME + "Btn_Info").activeSelf);
        Run("tick 0.6");
        Assert.Equal(Vector2.zero, Anchored(GAME + "Panel_Info"));

        // Called back near the end of its slide away, it comes back and its button stays hidden.
        Run("call \"" + GAME + "Panel_Info\" Set_Disable", "tick 0.5", "call \"" + GAME + "Panel_Info\" Set_Enable", "tick 0.6");
        Assert.Equal(Vector2.zero, Anchored(GAME + "Panel_Info"));
        Assert.False(Find(GAME + "Btn_Info").activeSelf);
    }

    [Fact]
    public void ItemShopShowsItsTabOpensClosesHidesAndOpensByForce()
    {
        const string SHOP = "UI Canvas/Page_Start/Panel_ItemShop";
        Image arrow = Get<Image>(SHOP + "/Btn_Arrow");
        // While closed, the shop shows only its tab at x 490 with the closed arrow.
        Run("active \"" + SHOP + "\" 1", "active \"UI Canvas/Page_Start/Pop_Tips\" 1", "tick 0.4");
        Assert.Equal(490f, Anchored(SHOP).x);
        Assert.Equal("Arrow_Closed", arrow.sprite.name);

        // Opening shows the opening arrow at once and reaches 0 within 0.3 s with the opened
        // arrow; soon after, the tips popup is hidden.
        Run("call \"" + SHOP + "\" Pop_ItemShop");
        Assert.Equal("Arrow_Opening", arrow.sprite.name);
        Run("tick 0.3");
        Assert.Equal(0f, Anchored(SHOP).x);
        Assert.Equal("Arrow_Opened", arrow.sprite.name);
        Run("tick 0.4");
        Assert.False(Find("UI Canvas/Page_Start/Pop_Tips").activeSelf);

        Run("call \"" + SHOP + "\" Pop_ItemShop", "tick 0.3");
        Assert.Equal(490f, Anchored(SHOP).x);
        Assert.Equal("Arrow_Closed", arrow.sprite.name);
        // Start_CloseItemShop moves the shop fully off to 540 instead of leaving its tab showing.
        Run("call \"" + SHOP + "\" Start_CloseItemShop", "tick 0.3");
        Assert.Equal(540f, Anchored(SHOP).x);

        // By force it opens once; a second press does not close it again.
        Run("call \"" + SHOP + "\" Open_ItemShopByForce", "tick 0.4", "call \"" + SHOP + "\" Open_ItemShopByForce", "tick 0.4");
        Assert.Equal(0f, Anchored(SHOP).x);
    }

    [Fact]
    public void TipsShowARandomTipInTheChosenLanguageAndPopOpenAndClosed()
    {
        // Language 1 chooses the Korean texts and font.
        Restart("Language=1");
        Run("active \"UI Canvas/Page_Start/Pop_Tips\" 1");
        Text tip = Get<Text>("UI Canvas/Page_Start/Pop_Tips/Txt_Tip");
        Assert.Equal("Korean", tip.font.name);
        Assert.Matches("[가-힣]", tip.text);
        Transform tips = Find("UI Canvas/Page_Start/Pop_Tips").transform;
        Run("tick 0.4");
        Assert.Equal(1f, tips.localScale.x);

        // The popup shrinks to a tenth of its size before it is deactivated.
        Run("call \"UI Canvas/Page_Start/Pop_Tips\" Pop_Disappear", "tick 0.4");
        Assert.False(tips.gameObject.activeSelf);
        Assert.Equal(0.1f, tips.localScale.x);
    }
}
