/*
 * Tests scene flow: the title starting the game on Fire3, the last life leading to game over and
 * back to the title, and the time counter.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SceneTests
{
    [Fact]
    public void Fire3OnTheTitlePlaysConfirmCancelAndLoadsTheGameASecondLater()
    {
        Game.Load("TitleScene");
        Input.PressButton("Fire3");
        // The sound plays at the press, but the scene changes only between 0.9 and 1.1 s.
        Game.Run(0.9f);
        Assert.Equal(1, Game.Played("Confirm Cancel"));
        Assert.NotNull(Game.Find<TitleManager>());

        Game.Run(0.2f);
        Assert.Null(Game.Find<TitleManager>());
        Assert.NotNull(Game.Find<GameSceneManager>());
    }

    [Fact]
    public void LosingTheLastLifeShowsTheScoreAndFire3AfterAWaitReturnsToTheTitle()
    {
        Game.StartGame();
        GameSceneManager manager = Game.Find<GameSceneManager>();
        manager.AddScore();
        manager.AddScore();
        manager.SubLife();
        manager.SubLife();
        Game.Run(0.02f);
        Assert.Equal("ライフ：1", manager.lifeText.text);
        // Two SubLife calls take 3 lives to 1. The third ends the game, and within two frames the
        // score of 2 is saved and shown.
        manager.SubLife();
        Game.Run(0.04f);
        Assert.Equal(2, PlayerPrefs.GetInt("score"));
        Assert.Equal("スコア：2", Game.Find<GameOverManager>().scoreText.text);

        Input.PressButton("Fire3");
        // A press made right away is ignored. After 1.1 s, a press returns to the title within one
        // frame.
        Game.Run(0.5f);
        Assert.NotNull(Game.Find<GameOverManager>());
        Game.Run(0.6f);
        Input.PressButton("Fire3");
        Game.Run(0.02f);
        Assert.NotNull(Game.Find<TitleManager>());
    }

    [Fact]
    public void TheTimeCounterShowsTheGameTime()
    {
        Game.Load("GameScene");
        Game.Run(1f);
        string text = Game.Find<TimeCounter>().GetComponent<Text>().text;
        Assert.StartsWith("Time : ", text);
        Assert.Equal(1f, float.Parse(text.Substring(7)), 2);
    }
}
