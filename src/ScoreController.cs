/*
 * Holds both players' scores, adds points by named kind, and writes both totals to their Text
 * fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreController : MonoBehaviour
{
    public int scoreOreNormal = 50;
    public int scoreOreRare = 100;
    public int meleeKill = 20;
    public int bossKill = 500;

    public Text score_text_1;
    public Text score_text_2;
    public int score_1;
    public int score_2;


    private void Start()
    {
        
    }

    /// <summary>
    /// Texts are refreshed every frame, so direct changes to score_1 or score_2 also show.
    /// </summary>
    private void Update()
    {
        score_text_1.text = score_1.ToString();
        score_text_2.text = score_2.ToString();
    }

    /// <summary>
    /// Index 0 or 1 picks the score; any other index adds nothing.
    /// </summary>
    public void updateScore(int playerIndex, string scoreType)
    {
        if(playerIndex == 0)
        {
            if(scoreType == "oreNormal")
            {
                score_1 += scoreOreNormal;
            }else if(scoreType == "oreRare")
            {
                score_1 += scoreOreRare;
            } else if(scoreType == "meleeKill")
            {
                score_1 += meleeKill;
            } else if(scoreType == "bossKill")
            {
                score_1 += bossKill;
            }
            else
            {
                // Any other kind is read as a point count, so "25" adds 25 and "-10" takes 10
                // away; text that is not an integer makes int.Parse throw a FormatException.
                score_1 += int.Parse(scoreType);
            }
        }else if(playerIndex == 1)
        {
            if(scoreType == "oreNormal")
            {
                score_2 += scoreOreNormal;
            }else if(scoreType == "oreRare")
            {
                score_2 += scoreOreRare;
            }else if (scoreType == "meleeKill")
            {
                score_2 += meleeKill;
            } else if (scoreType == "bossKill")
            {
                score_2 += bossKill;
            }
            else
            {
                score_2 += int.Parse(scoreType);
            }
        }
    }
}
