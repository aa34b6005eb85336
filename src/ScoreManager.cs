/*
 * Holds the running score: coins add to it through ScoreCounter, and ScoreUI reads it through
 * Score.
 */
using UnityEngine;

public class ScoreManager: MonoBehaviour
{
    #region SCORE
    int scoreCount;
    public int Score{get{return scoreCount;}}
    
    #endregion SCORE
    #region FUNCTIONS
    public void ScoreCounter(int points)
    {
        scoreCount = scoreCount + points;
        Debug.Log(scoreCount);
    }
    #endregion FUNCTIONS

}
