using UnityEngine;
using UnityEngine.UI;

public class GameOverHandler : MonoBehaviour
{
    private bool GameLost;
    public GameObject MainMenuButton;

    void Update()
    {
        if (GameLost)
        {
            MainMenuButton.SetActive(true);
            print("Loser");
        }
    }

    public void GameOver(int score)
    {
        GameLost = true;
        UIController.points = 0;
        addToOrbit player;
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<addToOrbit>();
        player.orbits = 0;
        if (score > PlayerPrefs.GetInt("Score1"))
        {
            var tempScore = PlayerPrefs.GetInt("Score1"); //tempScore is temporary variable for sorting all of the scores
            PlayerPrefs.SetInt("Score1", score);
            score = tempScore;
        }
        if (score > PlayerPrefs.GetInt("Score2"))
        {
            var tempScore = PlayerPrefs.GetInt("Score2"); //tempScore is temporary variable for sorting all of the scores
            PlayerPrefs.SetInt("Score2", score);
            score = tempScore;
        }
        if (score > PlayerPrefs.GetInt("Score3"))
        {
            var tempScore = PlayerPrefs.GetInt("Score3"); //tempScore is temporary variable for sorting all of the scores
            PlayerPrefs.SetInt("Score3", score);
            score = tempScore;
        }
        if (score > PlayerPrefs.GetInt("Score4"))
        {
            var tempScore = PlayerPrefs.GetInt("Score4"); //tempScore is temporary variable for sorting all of the scores
            PlayerPrefs.SetInt("Score4", score);
            score = tempScore;
        }
        if (score > PlayerPrefs.GetInt("Score5"))
        {
            var tempScore = PlayerPrefs.GetInt("Score5"); //tempScore is temporary variable for sorting all of the scores
            PlayerPrefs.SetInt("Score5", score);
            score = tempScore;
        }
    }
}
