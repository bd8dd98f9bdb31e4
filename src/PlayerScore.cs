/*
 * Holds the player's money: kills add, Buy deducts only when affordable, and the label refreshes
 * each frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerScore : MonoBehaviour
{
    public int currentScore;
    [SerializeField] private Text scoreText;
    public void AddScore(int score){
        currentScore += score;
    }

    public bool Buy(int neededMoney){
        if(neededMoney <= currentScore){
            currentScore -= neededMoney;
            return true;
        } else {
            return false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // The 0000 format pads to four digits, e.g. 42 shows as 0042.
        scoreText.text = "Money: " + currentScore.ToString("0000");
    }
}
