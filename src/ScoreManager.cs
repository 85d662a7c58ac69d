/*
 * Keeps the score of the one bike in target. Start launches ScorePoints, which each second adds
 * 3.6 × the bike's speed while the bike is set, this component is enabled and no final score
 * exists; enabled doubles as the alive flag, which SelfCrashed clears. GameIsOver or SelfCrashed
 * freezes the score and starts UpdateHighscore, which after half a second stores FinalScore if it
 * beats the saved HighScore.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class ScoreManager : MonoBehaviour
{
	public BikeScript target;
	private float totalPoints;
	private bool finalScoreReady;
	public int oponentsSurvived;
	public static float maxBonusTime = 60f;
	private float timedBonus;
	private bool survived;

    public virtual void Start()
	{
		totalPoints = 0f;
		oponentsSurvived = 0;
		// The bonus starts at MaximumSpeed × 60 × 3.6 and ScorePoints removes MaximumSpeed × 3.6
		// each second, so it runs out after about 60 seconds; MaximumSpeed 10 gives 2160, minus 36
		// per tick.
		timedBonus = PlayerPrefs.GetFloat("MaximumSpeed") * ScoreManager.maxBonusTime * 3.6f;
		finalScoreReady = false;
		base.enabled = true;
		if (this.target)
		{
			StartCoroutine(ScorePoints());
		}
	}

	public virtual float Score()
	{
		return totalPoints;
	}

	public virtual bool FinalScoreReady()
	{
		return finalScoreReady;
	}

	public virtual void GameIsOver()
	{
		if (base.enabled)
		{
			survived = true;
		}
		finalScoreReady = true;
		StartCoroutine(UpdateHighscore());
	}

	public virtual float FinalScore()
	{
		float survivedFactor;
		if (survived)
		{
			survivedFactor = 1f;
		}
		else
		{
			survivedFactor = 0f;
		}
		// Surviving counts as one more outlived opponent and also earns the remaining bonus: 1000
		// points with 2 opponents outlived gives 1000 × 2.5 + timedBonus if survived, but 1000 × 2
		// after a crash.
		return totalPoints * (1f + 0.5f * (oponentsSurvived + survivedFactor)) + timedBonus * survivedFactor;
	}

	public virtual int OponentsSurvived()
	{
		return oponentsSurvived;
	}

	public virtual IEnumerator OponentCrashed()
	{
		// Because of this wait, a bike that crashes within 0.1 s of an opponent is already
		// disabled and does not count that opponent.
		yield return new WaitForSeconds(0.1f);
		if (base.enabled)
		{
			oponentsSurvived = checked(oponentsSurvived + 1);
		}
	}

	public virtual void SelfCrashed()
	{
		base.enabled = false;
		if (!finalScoreReady)
		{
			survived = false;
		}
		finalScoreReady = true;
		StartCoroutine(UpdateHighscore());
	}

	private IEnumerator UpdateHighscore()
	{
		Debug.Log(PlayerPrefs.GetFloat("HighScore"));
		Debug.Log("Updating Highscore");
		yield return new WaitForSeconds(0.5f);
		float currentHighScore;
		if (PlayerPrefs.HasKey("HighScore"))
		{
			currentHighScore = PlayerPrefs.GetFloat("HighScore");
		}
		else
		{
			currentHighScore = 0f;
		}
		if (this.FinalScore() > currentHighScore)
		{
			PlayerPrefs.SetFloat("HighScore", this.FinalScore());
		}
		Debug.Log(PlayerPrefs.GetFloat("HighScore"));
	}

	private IEnumerator ScorePoints()
	{
        float pointsScored;

        for (; ;)
        {
            if (this.target && this.enabled && !this.finalScoreReady)
            {
                pointsScored = 3.6f * this.target.Speed();
                if (!(this.timedBonus <= 0f))
                {
                    this.timedBonus = this.timedBonus - PlayerPrefs.GetFloat("MaximumSpeed") * 3.6f;
                }
                else
                {
                    this.timedBonus = 0f;
                }
            }
            else
            {
                pointsScored = 0f;
            }
            this.totalPoints = this.totalPoints + pointsScored;
            yield return new WaitForSeconds(1);
	    }
    }
}
