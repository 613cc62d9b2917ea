/*
 * Shows one decimal place of the score or high score on the result screen by choosing a cell of
 * the number texture through _NumberAsset.
 */
using UnityEngine;

public class SetDigitNumber : MonoBehaviour
{
    public static int s_score;
    public static int s_hiScore;
    private _NumberAsset m_numberAsset;
    private bool m_isHiScoreOrScore;
    private int m_numDigit;
    private int m_score;
    private int dbg_dev;
    private int dbg_digit;
    private int dbg_score;
    private int dbg_hiscore;

    private void Awake()
    {
        // A parent name containing "Hi" makes this digit follow the high score instead of the
        // score.
        this.m_isHiScoreOrScore = base.transform.parent.name.Contains("Hi");
        // The place index is parsed from the object name from its eighth character on, so the name
        // must end in an integer: 0 for units, 1 for tens.
        this.m_numDigit = int.Parse(base.name.Substring(7));
    }

    private void Update()
    {
        if (this.m_numberAsset == null)
        {
            this.m_numberAsset = ca.Find("ResultScreenAsset").GetComponent<_NumberAsset>();
        }
        if (this.m_isHiScoreOrScore)
        {
            this.m_score = s_hiScore;
        }
        else
        {
            this.m_score = s_score;
        }
        this.dbg_dev = (int) Mathf.Pow(10f, this.m_numDigit);
        // Example: index 2 and score 4375 give 10^2 = 100, then 4375 / 100 = 43, then 43 % 10 = 3.
        this.dbg_digit = (this.m_score / this.dbg_dev) % 10;
        this.m_numberAsset.SetMaterialOffsetAndScale(base.GetComponent<Renderer>(), this.dbg_digit);
    }
}
