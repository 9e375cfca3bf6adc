using UnityEngine;

/// <summary>
/// Keeps the level's score and kills, and shows the game-over screen a moment after the player dies.
/// </summary>
public class GameOverAndScore : MonoBehaviour
{
    public static GameOverAndScore Instance;

    public int CurrentLevelScore;
    public int EnemiesKilled;
    public bool isPlayerDead;
    public bool isGameOver;

    public float ScreenDelay = 3f;
    public GameObject GameOverScreen;
    public TextMesh ScoreText, KillsText, BestScoreText;

    void Awake()
    {
        Instance = this;
    }

    public void Set()
    {
        CurrentLevelScore = 0;
        EnemiesKilled = 0;
        isPlayerDead = false;
        isGameOver = false;
        GameOverScreen.SetActive(false);
    }

    public void EnableScreenDelay()
    {
        isPlayerDead = true;
        // The death clip plays first; dividing keeps the delay in real time during a time warp.
        Invoke("ShowGameOverScreen", ScreenDelay / PlayerController.relativeTimeFactor);
    }

    void ShowGameOverScreen()
    {
        isGameOver = true;
        UniversalLinker.Instance.ShowHidePowerNumberGUI(false);

        // Areas are numbered from 1, AreaCode from 0.
        ScoreGroup areaScore = new ScoreGroup((ScoreGroup.AreaCode)(LoadArea.Instance.AreaIndexToLoad - 1));
        areaScore.SaveIfHighScore(CurrentLevelScore);

        ScoreText.text = CurrentLevelScore.ToString();
        KillsText.text = EnemiesKilled.ToString();
        BestScoreText.text = areaScore.HighestScore.ToString();
        GameOverScreen.SetActive(true);
    }
}
