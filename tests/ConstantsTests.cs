/*
 * Checks the music, sound and score preferences in Constants: music and sound read as on until set
 * to 1, and SetTotalScore adds to the saved TotalScore instead of replacing it (120 saved plus 170
 * gives 290).
 */
using UnityEngine;
using Xunit;

public class ConstantsTests : GameTest
{
    [Fact]
    public void MusicAndSoundReadAsOnUntilSetOff()
    {
        Game.Start("Splash");
        Assert.True(Constants.isMusicOn());
        Assert.True(Constants.isSoundOn());
        Constants.setMusic(1);
        Constants.setSound(1);
        Assert.False(Constants.isMusicOn());
        Assert.False(Constants.isSoundOn());
        Constants.setMusic(0);
        Assert.True(Constants.isMusicOn());
    }

    [Fact]
    public void SetTotalScoreAddsToTheSavedTotal()
    {
        Game.Start("Splash");
        PlayerPrefs.SetInt("TotalScore", 120);
        Constants.SetTotalScore(170);
        Assert.Equal(290, Constants.GetTotalScore());
    }
}
