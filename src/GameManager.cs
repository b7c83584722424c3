/*
 * Holds one round's score, high score, lives and pause state, and switches the panels for playing,
 * pausing, losing and winning. Awake stores the first instance in the static Instance field, so
 * other scripts can call AddScore and LoseLife; later copies are destroyed. Awake also builds the
 * input actions, and their Pause callback toggles the pause state. Start shows the in-game panels
 * and loads the stored high score, which is written back to PlayerPrefs only by GameOver and
 * GameWin. Restart and Retouraumenu load scenes by build index, 1 and 0.
 */
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{

    /// <summary>
    /// Assigned only by the first GameManager to run Awake.
    /// </summary>
    public static GameManager Instance;
    public int lives = 3;
    public int highScore;
    public int score;
    public GameObject GameOVER;
    public GameObject GameWIN;
    public GameObject GameScore;
    public GameObject GamePause;
    public GameObject GameLives;
    public GameObject BoutonRestart;
    public GameObject Ingame;
    public TMP_Text GameScoreText;
    public TMP_Text GameHighScoreText;
    public TMP_Text GameLivesText;
    public GameObject Player;
    public bool isPaused = false;
    

    /// <summary>
    /// Created in Awake, which runs before OnEnable, so the Player action map exists when it is
    /// enabled.
    /// </summary>
    InputSystem controls;
    private void Awake() //called before Start.
    {
        if (Instance == null)
        {
            Instance = this;

        }
        else //if an instance already exists, destroy the new one.
        {
            Destroy(gameObject);
        }
        controls = new InputSystem();
        controls.Player.Pause.performed += ctx => SetPause(ctx);
    }
    void Start()
    {

        Ingame.SetActive(true);
        GameOVER.SetActive(false);
        GameWIN.SetActive(false);
        GamePause.SetActive(false);
        GameScore.SetActive(true);
        BoutonRestart.SetActive(false);

        // GetInt returns 0 when no "Highscore" key has been saved yet.
        highScore = PlayerPrefs.GetInt("Highscore");
        GameHighScoreText.text = "HighScore: " + highScore.ToString();
    }
    public void AddScore(int points) //method adding the points gaining on hit and writes it to the textbox
    {
        score += points;
        GameScoreText.text = "Score: " + score.ToString();
        Debug.Log($"Score: {score}");
        // The high score follows the score as soon as it is passed. For example, with highScore 30
        // and score 25, AddScore(10) sets both to 35.
        if (highScore < score)
        {
            highScore = score;
            Debug.Log($"HighScore: {highScore}");
            GameHighScoreText.text = "HighScore: " + highScore.ToString();
        }
        }

    #region Input
    private void OnEnable()
    {
        controls.Player.Enable();
    }
    private void OnDisable()
    {
        controls.Player.Disable();
    }

    public void SetPause(InputAction.CallbackContext context)
    {
        // Each performed Pause action flips isPaused. Pause and DePause change only the flag and
        // the pause panel.
        if (context.performed && isPaused == false)
        {
            Pause();
        }
        else if (context.performed && isPaused == true)
        {
            DePause();
        }
    }
    #endregion

    public void Restart()
    {
        SceneManager.LoadScene(1);
    }
    public void Retouraumenu()
    {
        SceneManager.LoadScene(0);
    }
    public void ResetScore()
    {
        // Only the field is cleared; the score text keeps showing the old value until AddScore
        // runs again.
        score = 0;
    }
    public void LoseLife()
    {
        lives--;
        GameLivesText.text = "Vies: " + lives.ToString();
        Debug.Log($"Lives: {lives}");
        // lives starts at 3, so the third call brings it to 0 and ends the round.
        if (lives <= 0)
        {
            Destroy(Player);
            GameOver();
        }
    }
    public void Pause()
    {
        isPaused = true;
        GamePause.SetActive(true);
    }
    public void DePause()
    {
        isPaused = false;
        GamePause.SetActive(false);
    }
    public void Quitter()
    {
        Application.Quit();
        Debug.Log("caca");
    }
    public void GameOver()
    {
        AudioScript.Instance.PlaySound(AudioType.Lose, AudioSourceType.LoseSource);
        Debug.Log("Game Over!");
        Ingame.SetActive(false);
        GameOVER.SetActive(true);
        BoutonRestart.SetActive(true);
        GameScore.SetActive(false);
        GameLives.SetActive(false);
        Player.SetActive(false);
        // The high score is saved only here and in GameWin, so quitting before the round ends
        // keeps the previously saved value.
        PlayerPrefs.SetInt("Highscore", highScore);
    }

    public void GameWin()
    {
        AudioScript.Instance.PlaySound(AudioType.Win, AudioSourceType.WinSource);
        Debug.Log("Game Win!");
        Ingame.SetActive(false);
        GameWIN.SetActive(true);
        BoutonRestart.SetActive(true);
        GameScore.SetActive(false);
        GameLives.SetActive(false);
        Player.SetActive(false);
        PlayerPrefs.SetInt("Highscore", highScore);
    }

}
