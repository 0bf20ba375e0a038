/*
 * Serializable record of the best score kept by BounceControlScores.
 */
using System;

[Serializable]
public class BounceControlScoreData {

	public int bestScore;
}
