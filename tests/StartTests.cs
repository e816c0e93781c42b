/*
 * Checks the starting state and that a saved game survives a reload.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void GameStartsReadyAndKeepsItsSaveAcrossARestart()
    {
        Assert.Equal(GameManager.GAME_STATE.READY, GameManager.m_iGameState);
        Assert.Equal("0", Get<Text>(UI + "Panel_Items/Txt_Coin").text);

        GameManager.savedGame.Coin = 1234;
        GameManager.savedGame.babyInfo[1].isActive = true;
        // Reload resets PlayerPrefs and loads the scene again, which reads the save back, and the
        // coin counter shows 1,234 with a separator.
        GameManager.SaveGame();
        Reload();

        Assert.Equal(1234, GameManager.savedGame.Coin);
        Assert.True(GameManager.savedGame.babyInfo[1].isActive);
        Assert.Equal("1,234", Get<Text>(UI + "Panel_Items/Txt_Coin").text);
    }
}
