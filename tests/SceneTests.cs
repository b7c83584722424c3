/*
 * Drives the game scene as the host does, pressing keys with Keyboard.Press and advancing frames
 * with Program.Frames. It then checks the panels, texts, bricks, the ball's velocity, printed
 * sound lines and the stored high score. Each test calls Start first, which loads the scene and
 * caches the GameManager, the ball and its body. Throw then repositions the ball to set up a
 * collision.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// The game scene that the start builds, run frame by frame as the start runs it.
/// </summary>
public class SceneTests : EngineTest
{
    GameManager game;
    GameObject ball;
    Rigidbody2D body;

    /// <summary>
    /// Program.Start runs two frames, so each script has had Awake and Start before these fields
    /// are read. Single fails unless exactly one ball exists.
    /// </summary>
    void Start()
    {
        Program.Start();
        game = GameManager.Instance;
        ball = GameObject.FindGameObjectsWithTag("Balle").Single();
        body = ball.GetComponent<Rigidbody2D>();
    }

    /// <summary>
    /// Destroy takes effect at the end of a frame, so destroyed bricks are still found until a
    /// frame runs.
    /// </summary>
    static GameObject[] Bricks() => GameObject.FindGameObjectsWithTag("Brique");

    /// <summary>
    /// Fires, then sends the ball from (x, y) at the given velocity.
    /// </summary>
    void Throw(float x, float y, float vx, float vy)
    {
        // Firing first leaves the body non-kinematic; the position and velocity set next replace
        // whatever the launch gave.
        Keyboard.Press("space");
        ball.transform.position = new Vector3(x, y, 0f);
        body.velocity = new Vector2(vx, vy);
    }

    [Fact]
    public void StartShowsTheGameAndLevelOne()
    {
        PlayerPrefs.SetInt("Highscore", 42);
        Start();

        Assert.All(new[] { game.Ingame, game.GameScore }, o => Assert.True(o.activeSelf));
        Assert.All(new[] { game.GameOVER, game.GameWIN, game.GamePause, game.BoutonRestart }, o => Assert.False(o.activeSelf));
        Assert.Equal("HighScore: 42", game.GameHighScoreText.text);
        Assert.Equal(45, Bricks().Length);
        // Bricks are grouped by row height, top row first, and each row must hold one score value.
        int[] pointsByRow = Bricks().GroupBy(b => b.transform.position.y).OrderByDescending(row => row.Key)
            .Select(row => row.Select(b => b.GetComponent<BrickVie>().brickscore).Distinct().Single()).ToArray();
        Assert.Equal(new[] { 5, 3, 2, 2, 1 }, pointsByRow);
        Assert.Equal(game.Player.transform.position.y + 0.8f, ball.transform.position.y, 4);
    }

    [Fact]
    public void SpaceLaunchesTheBallOnce()
    {
        Start();
        Keyboard.Press("space");
        Vector2 launched = body.velocity;

        Assert.False(body.isKinematic);
        Assert.Equal(5f, launched.magnitude, 4);
        Assert.InRange(launched.x / launched.y, -0.5f, 0.5f);
        Keyboard.Press("space");
        Assert.Equal(launched, body.velocity);
    }

    [Fact]
    public void EscapePausesTimeAndFireUntilPressedAgain()
    {
        Start();
        // With every brick gone the next level comes after a wait. While paused, timeScale 0 makes
        // deltaTime 0, so Time.time stands still and no WaitForSeconds ends.
        Array.ForEach(Bricks(), Object.Destroy);
        Keyboard.Press("escape");
        Program.Frames(1);
        Keyboard.Press("space");
        Program.Frames(300);

        Assert.True(game.GamePause.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(body.isKinematic);
        Assert.Empty(Bricks());

        Keyboard.Press("escape");
        Program.Frames(125);
        Assert.False(game.GamePause.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(30, Bricks().Length);
    }

    [Fact]
    public void ClearedLevelsLeadToLevelTwoThreeThenTheWin()
    {
        Start();
        game.AddScore(7);
        foreach (int next in new[] { 30, 20 })
        {
            Array.ForEach(Bricks(), Object.Destroy);
            // The next level appears between 110 and 125 frames after the clear: 30 bricks for
            // level two, then 20 for level three.
            Program.Frames(110);
            Assert.Empty(Bricks());
            Program.Frames(15);
            Assert.Equal(next, Bricks().Length);
        }
        Array.ForEach(Bricks(), Object.Destroy);
        // Clearing level three shows the win within two frames, with no wait.
        Program.Frames(2);

        Assert.True(game.GameWIN.activeSelf);
        Assert.True(game.BoutonRestart.activeSelf);
        Assert.Equal(7, PlayerPrefs.GetInt("Highscore"));
    }

    [Fact]
    public void RestartLoadsAFreshGameAndKeepsTheAudio()
    {
        Start();
        AudioScript audio = AudioScript.Instance;
        game.AddScore(5);
        game.LoseLife();

        game.Restart();
        // Restart's load happens at the end of the first frame; the destroyed GameManager then
        // compares equal to null.
        Program.Frames(2);

        GameManager fresh = GameManager.Instance;
        Assert.True(game == null);
        Assert.True(fresh != null);
        Assert.Equal((0, 3, "Score: 0", "Vies: 3"), (fresh.score, fresh.lives, fresh.GameScoreText.text, fresh.GameLivesText.text));
        Assert.Same(audio, AudioScript.Instance);
        Assert.True(audio.winSource != null);
    }

    [Fact]
    public void BallBreaksABrickOfLifeTwoInTwoHits()
    {
        Start();
        GameObject brick = Bricks().First(b => b.GetComponent<BrickVie>().brickvie == 2);
        brick.transform.position = new Vector3(0f, 0f, 0f);

        // The ball's top starts at -0.35 and the brick's bottom is at -0.3, a 0.05 gap that the
        // upward velocity closes.
        Throw(0f, -0.5f, 0f, 5f);
        Program.Frames(2);
        Assert.Equal(1, brick.GetComponent<BrickVie>().brickvie);
        Assert.Contains("BriqueHitSource plays BriqueHit", Lines());

        Throw(0f, -0.5f, 0f, 5f);
        Program.Frames(2);
        Assert.True(brick == null);
        Assert.Contains("BriqueDestroyedSource plays BriqueDestroyed", Lines());
        // The 5 points mark the brick as Rouge, the only type worth 5.
        Assert.Equal((5, 5, "Score: 5", "HighScore: 5"), (game.score, game.highScore, game.GameScoreText.text, game.GameHighScoreText.text));
    }

    [Fact]
    public void PaddleEdgeSendsTheBallAt45Degrees()
    {
        Start();
        // At x 1 the ball is over the paddle's right end. Its bottom starts level with the
        // paddle's top at -3.85, and boxes only count once they overlap.
        Throw(1f, -3.7f, 0f, -5f);
        Program.Frames(1);

        Assert.Equal(body.velocity.x, body.velocity.y, 4);
        Assert.Equal(5f, body.velocity.magnitude, 4);
    }

    [Fact]
    public void LostBallsCostLivesThenTheGameIsOver()
    {
        Start();
        game.AddScore(9);
        foreach (int lives in new[] { 2, 1, 0 })
        {
            // From y -5 the ball is below the paddle's bottom at -4.15 and falling, so it is lost
            // without touching it.
            Throw(0f, -5f, 0f, -5f);
            Program.Frames(1);
            Assert.Equal("Vies: " + lives, game.GameLivesText.text);
        }

        Assert.Equal(game.Player.transform.position.y + 0.8f, ball.transform.position.y, 4);
        Assert.Equal(3, Lines().Count(line => line == "BallDownSource plays BallDown"));
        Assert.True(game.GameOVER.activeSelf);
        Assert.True(game.BoutonRestart.activeSelf);
        Assert.False(game.Player.activeSelf);
        Assert.Equal(9, PlayerPrefs.GetInt("Highscore"));
    }

    [Fact]
    public void SpecialEntitySpawnsAt15CrossesToTheEdgeThenWaitsFor55()
    {
        Start();
        // A score of 15 spawns the entity; 61 frames later it has moved to x -4.
        game.AddScore(15);
        Program.Frames(61);

        GameObject entity = GameObject.FindGameObjectsWithTag("SpecialEntity").Single();
        Assert.Equal(-4f, entity.transform.position.x, 2);
        Program.Frames(200);
        Assert.Empty(GameObject.FindGameObjectsWithTag("SpecialEntity"));

        // A total of 54 spawns nothing; 55 brings the next entity.
        game.AddScore(39);
        Program.Frames(1);
        Assert.Empty(GameObject.FindGameObjectsWithTag("SpecialEntity"));
        game.AddScore(1);
        Program.Frames(1);
        Assert.Single(GameObject.FindGameObjectsWithTag("SpecialEntity"));
    }

    [Fact]
    public void BallHittingTheSpecialEntityPays15AndRemovesIt()
    {
        Start();
        game.AddScore(15);
        Program.Frames(1);
        GameObject entity = GameObject.FindGameObjectsWithTag("SpecialEntity").Single();

        // From below the entity: the ball's top is at -1.35 and the entity's bottom is at -1.25.
        Throw(entity.transform.position.x, -1.5f, 0f, 5f);
        Program.Frames(3);

        Assert.True(entity == null);
        Assert.Equal(30, game.score);
    }
}
