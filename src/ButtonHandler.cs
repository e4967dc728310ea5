/*
 * Routes every menu button through LoadScene, whose string argument picks the action: load a scene
 * by that name, toggle the high-score or instructions text on and off, or quit the application.
 * When deleteScores is set, Start wipes the saved preferences, which clears the Score1 to Score5
 * table read here.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ButtonHandler : MonoBehaviour
{
    public bool deleteScores; //checks if highscore should be deleted 

    void Start()
    {
        // PlayerPrefs.DeleteAll removes every saved key, not just the score entries.
        if (deleteScores)
        {
            PlayerPrefs.DeleteAll(); //reset the saved data 
        }
    }

    public void LoadScene(string Name)
    {
        // Any name other than the three reserved words is passed straight to SceneManager as a
        // scene name.
        if (Name != "Exit" && Name != "High Score" && Name != "Instructions")
            {
                SceneManager.LoadScene(Name); //changes the scene
            }
        else if (Name == "High Score") //loads scores 
            {
                Text ScoreText = GameObject.Find("HighScoreDisplay").GetComponent<Text>();
                // The text being empty is the only toggle state, so one press fills the list and
                // the next press clears it.
                if(ScoreText.text == string.Empty)
                {
                    // GetInt returns 0 for a key never saved, so an empty table shows five zeros.
                    ScoreText.text = "High Scores:\n1. " + PlayerPrefs.GetInt("Score1") + "\n2. " + PlayerPrefs.GetInt("Score2") + "\n3. " + PlayerPrefs.GetInt("Score3") + "\n4. " + PlayerPrefs.GetInt("Score4") + "\n5. " + PlayerPrefs.GetInt("Score5");
                }

                else
                {
                    ScoreText.text = string.Empty;
                }
            }
        else if (Name == "Instructions") //loads instructions
        {
            Text InstructionsText = GameObject.Find("InstructionsDisplay").GetComponent<Text>();
            if (InstructionsText.text == string.Empty)
            {
                InstructionsText.text = "*Used WASD or Arrow Keys to move " +
                "\n*Movement requires energy and energy is lost over time" +
                "\n*Run out of energy and you supernova" +
                "\n*Gain energy by absorbing other stars and planets" +
                "\n*Look out for larger stars so you don't get absorbed" +
                "\n*Get objects to orbit you by having them fly in the right angle" +
                "\n*Absorb planets, get objects to orbit you, and keep objects in orbit to get points\n";
            }
            else
            {
                InstructionsText.text = string.Empty;
            }
        }
        else //exits game
        {
            Application.Quit();
        }
    }
}
