/*
 * Checks the popups on the UI canvas: opening and closing with a backdrop, prompts that lead to
 * the shops, failure messages, quitting, buying gold with gems and the Korean texts. Opening a
 * popup sets GameManager's current popup index and shows the backdrop; closing the current one
 * clears both. Buying changes the saved game, updates the counters and writes the save to
 * PlayerPrefs. Each test fills in the gem count of SAVE before using it.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PopupTests : GameTest
{
    const string SAVE = "SavedGame={\"Coin\":0,\"Jewel\":JEWEL,\"Level\":0,\"babyInfo\":[{\"isActive\":false},{\"isActive\":false},{\"isActive\":false}]}";

    static string Text(string path) { return Get<Text>(path).text; }

    [Fact]
    public void PopupOpensWithItsBackdropAndCancelClosesIt()
    {
        // A popup opens at 0.35 of its size and grows to full size within 0.4 s.
        Run("call \"UI Canvas\" Open_AskQuitPopup");
        Transform popup = Find(UI + "Pop_AskQuit").transform;
        Assert.Equal(0.35f, popup.localScale.x, 3);
        Assert.True(Find(UI + "Panel_PopBack").activeSelf);
        Assert.Equal(GameManager.POPUP_IDX.ASKQUIT, GameManager.m_iPopupIndex);
        Assert.Equal("Do you want to quit?", Text(UI + "Pop_AskQuit/Panel_AskQuit/Txt_AskQuit"));
        Run("tick 0.4");
        Assert.Equal(1f, popup.localScale.x);

        // Cancel closes the current popup and clears the backdrop and the index.
        Run("key Cancel", "tick 0.5");
        Assert.False(popup.gameObject.activeSelf);
        Assert.False(Find(UI + "Panel_PopBack").activeSelf);
        Assert.Equal(GameManager.POPUP_IDX.NONE, GameManager.m_iPopupIndex);
    }

    [Fact]
    public void PromptsAskToBuyReportFailuresOpenShopsAndQuit()
    {
        // NOGOLD sets the prompt's text and becomes the current popup index; Open_PopBuy2 then
        // opens the gold shop in its place.
        Run("call \"UI Canvas\" Set_AskGotoBuy true NOGOLD");
        Assert.Equal("Not enough Coin!\nWant to go to get some ?", Text(UI + "Pop_AskGotoBuy/Panel_Ask/Txt_Ask"));
        Assert.Equal("Yes", Text(UI + "Pop_AskGotoBuy/Btn_Yes/Txt_Yes"));
        Assert.Equal(GameManager.POPUP_IDX.NOGOLD, GameManager.m_iPopupIndex);
        Run("call \"UI Canvas\" Open_PopBuy2");
        Assert.True(Find(UI + "Pop_BuyCoin").activeSelf);
        Assert.Equal(GameManager.POPUP_IDX.BUYCOIN, GameManager.m_iPopupIndex);
        // Passing false closes the prompt and clears the index.
        Run("call \"UI Canvas\" Set_AskGotoBuy false NONE");
        Assert.False(Find(UI + "Pop_AskGotoBuy").activeSelf);
        Assert.Equal(GameManager.POPUP_IDX.NONE, GameManager.m_iPopupIndex);

        // A failure asks the ad service for a new video.
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        // The console is redirected to catch the ad request, and the finally block always puts the
        // old writer back so later output goes where it did before.
        Console.SetOut(log);
        try { Run("call \"UI Canvas\" Set_PopFailed true FAILEDCONNECT"); }
        finally { Console.SetOut(console); }
        Assert.Equal("Cannot connect to the\nInternet. Try again later.", Text(UI + "Pop_Failed/Panel_Failed/Txt_Failed"));
        Assert.Equal("OK", Text(UI + "Pop_Failed/Btn_OK/Txt_OK"));
        Assert.Contains("rewarded video requested", log.ToString());

        // Quitting in play ends the run instead of the app.
        GameManager.Set_GameState(GameManager.GAME_STATE.PLAY);
        // In play, quitting ends the run and marks the player as continued; only in READY does it
        // ask the application to quit.
        Run("call \"UI Canvas\" Quit_Game");
        Assert.Equal(GameManager.GAME_STATE.GAMEOVER, GameManager.m_iGameState);
        Assert.True(PlayerManager.pData.isContinued);
        Assert.False(Application.quitRequested);
        GameManager.Set_GameState(GameManager.GAME_STATE.READY);
        Run("call \"UI Canvas\" Quit_Game");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void GoldShopBuysGoldWithGemsAndSavesIt()
    {
        Restart(SAVE.Replace("JEWEL", "120"));
        // Pack 3 sells 60,000 gold for 50 gems, so confirming with 120 gems leaves 70.
        Run("call \"UI Canvas\" Open_PopBuy false", "tick 0.4", "call \"UI Canvas/Pop_BuyCoin\" Open_BuyConfirm 3");
        Assert.Equal("Do you want to get\n60,000 Gold on 50 Gems?", Text(UI + "Pop_BuyCoin/Pop_BuyCoinConfirm/Panel_Ask/Txt_Ask"));

        // Confirming closes the confirm popup, shows the sparks and saves the new totals.
        Run("call \"UI Canvas/Pop_BuyCoin\" Confirm_BuyCoin", "tick 0.5");
        Assert.Equal("60,000", Text(UI + "Panel_Items/Txt_Coin"));
        Assert.Equal("70", Text(UI + "Panel_Items/Txt_Jewel"));
        Assert.False(Find(UI + "Pop_BuyCoin/Pop_BuyCoinConfirm").activeSelf);
        Assert.True(Find(UI + "Eff_Sparks").activeSelf);
        Assert.Contains("\"Coin\":60000,\"Jewel\":70", File.ReadAllText(PlayerPrefs.path));
    }

    [Fact]
    public void GoldShopPacksAndTooFewGemsOpenTheGemShop()
    {
        // These are the amounts and prices the five pack buttons show.
        string[] amounts = { "x1,000", "x5,500", "x11,500", "x60,000", "x130,000" };
        string[] prices = { "x1", "x5", "x10", "x50", "x100" };
        for (int i = 0; i < 5; i++)
        {
            Assert.Equal(amounts[i], Text(UI + "Pop_BuyCoin/Btn_Pack_" + i + "/Txt_Amount"));
            Assert.Equal(prices[i], Text(UI + "Pop_BuyCoin/Btn_Pack_" + i + "/Txt_Price"));
        }

        // Pack 0 costs 1 gem and the save holds none, so the confirm popup asks to buy gems
        // instead.
        Run("call \"UI Canvas\" Open_PopBuy false", "tick 0.4", "call \"UI Canvas/Pop_BuyCoin\" Open_BuyConfirm 0");
        Assert.Equal("Not enough Gems to buy Gold.\nDo you want to buy Gems?", Text(UI + "Pop_BuyCoin/Pop_BuyCoinConfirm/Panel_Ask/Txt_Ask"));
        // The gold shop closes while the gem shop is the current popup, so index and backdrop stay.
        Run("call \"UI Canvas/Pop_BuyCoin\" Confirm_BuyCoin", "tick 0.5");
        Assert.Equal(0, GameManager.savedGame.Coin);
        Assert.False(Find(UI + "Pop_BuyCoin").activeSelf);
        Assert.True(Find(UI + "Pop_BuyJewel").activeSelf);
        Assert.True(Find(UI + "Panel_PopBack").activeSelf);
        Assert.Equal(GameManager.POPUP_IDX.BUYJEWEL, GameManager.m_iPopupIndex);
    }

    [Fact]
    public void KoreanTextsUseTheKoreanFontAndSmallerSizes()
    {
        // The Korean texts use the Korean font at sizes from 24 to 26.
        Restart("Language=1");
        Run("call \"UI Canvas\" Open_PopBuy false", "call \"UI Canvas/Pop_BuyCoin\" Open_BuyConfirm 0",
            "call \"UI Canvas\" Open_AskQuitPopup", "call \"UI Canvas\" Set_AskGotoBuy true NOJEWEL",
            "call \"UI Canvas\" Set_PopFailed true FAILEDAD");
        (string path, string text, int size)[] expected = {
            ("Pop_BuyCoin/Panel_Title/Txt_Title", "골드를 구매합니다.", 25),
            ("Pop_BuyCoin/Pop_BuyCoinConfirm/Btn_Confirm/Txt_Confirm", "확인", 26),
            ("Pop_BuyCoin/Pop_BuyCoinConfirm/Panel_Ask/Txt_Ask", "보석이 부족합니다. 보석을 구매하시겠습니까?", 24),
            ("Pop_AskQuit/Panel_AskQuit/Txt_AskQuit", "게임을 중단하시겠습니까?", 25),
            ("Pop_AskGotoBuy/Panel_Ask/Txt_Ask", "보석이 부족합니다.\n보석을 구매하시겠습니까?", 24),
            ("Pop_AskGotoBuy/Btn_No/Txt_No", "아니요", 26),
            ("Pop_Failed/Panel_Failed/Txt_Failed", "광고를 불러오지 못했습니다.\n다음에 다시 시도해주세요.", 24) };
        foreach ((string path, string text, int size) in expected)
        {
            Text label = Get<Text>(UI + path);
            Assert.Equal((text, size, "Korean"), (label.text, label.fontSize, label.font.name));
        }
    }
}
