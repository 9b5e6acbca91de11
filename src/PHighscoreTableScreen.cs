/*
 * Shows a highscore screen. Each time it is enabled it asks BratalinAPI for scores and shows a
 * placeholder row with a loading status. When the subscribed success or failure event fires, it
 * fills the player and score columns or shows an error message.
 */
using System.Linq;
using UnityEngine;

public class PHighscoreTableScreen : GuiSingleton<PHighscoreTableScreen>
{
    [SerializeField] private UILabel _tableNameLabel;
    [SerializeField] private UILabel _tableScoreLabel;
    [SerializeField] private UILabel _tableTimesParkedLabel;
    [SerializeField] private UILabel _statusLabel;

    private void Start()
    {
        BratalinAPI.I.GetHighscoresSuccess += GetHighscoresSuccess;
        BratalinAPI.I.GetHighscoresFail += GetHighscoresFailure;
    }

    private void OnEnable()
    {
        Refresh();
    }

    public void Refresh()
    {
        BratalinAPI.I.GetHighscores(12, 10, null, null);

        _statusLabel.text = "Getting epic scores...";
        // A single "..." row with score 0 replaces any earlier table until the response arrives.
        DisplayHighscores(new[] { new HighScore("...", 0) });
    }

    public void Back()
    {
        GameManager.I.GameState.SetState(GameStates.Tutorial);
    }

    private void GetHighscoresSuccess(HighScore[] scores)
    {
        var now = System.DateTime.Now;

        _statusLabel.text =
            "Refreshed highscores at " + now.Hour + ":" + now.Minute.ToString("00") + ":" + now.Second.ToString("00");
        DisplayHighscores(scores);
    }

    private void GetHighscoresFailure(System.Exception exc)
    {
        _statusLabel.text = "Failed to get scores. Sorry about that. Please try again later!";
    }

    private void DisplayHighscores(HighScore[] highScores)
    {
        // Each column starts with a header line, then the Color.white.Hex() string, then one line
        // per entry. For example, scores 120 and 80 give "------ Score\n" + hex + "120\n80\n".
        string colorHex = Color.white.Hex();

        _tableNameLabel.text = highScores
            .Aggregate("Player ------\n" + colorHex,
                (current, highScore) => current + (highScore.User + "\n"));

        _tableScoreLabel.text = highScores
            .Aggregate("------ Score\n" + colorHex,
                (current, highScore) => current + (highScore.Score + "\n"));
    }
}
