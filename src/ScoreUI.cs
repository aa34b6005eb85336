/*
 * Displays the score as text, reading it from ScoreManager every frame.
 */
using UnityEngine;
using TMPro;

public class ScoreUI : MonoBehaviour
{
    public ScoreManager scoreManager;
    int score;
    TextMeshProUGUI textMesh;

    void Start()
    {
        score = scoreManager.Score;
        // Needs a TextMeshProUGUI on the same object.
        textMesh = GetComponent<TextMeshProUGUI>();
        
    }
    void Update()
    {
        score = scoreManager.Score;

        textMesh.text = score.ToString();
    }
}
