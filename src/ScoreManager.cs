using UnityEngine;

public class ScoreManager: MonoBehaviour
{
    #region HEALTH
    int scoreCount;
    public int Score{get{return scoreCount;}}
    
    #endregion HEALTHC
    #region FUNCTIONS
    /// <summary>
    /// Negative points lower the score; no upper bound is enforced.
    /// </summary>
    public void ScoreCounter(int points)
    {
        scoreCount = scoreCount + points;
        Debug.Log(scoreCount);
    }
    #endregion FUNCTIONS

}
