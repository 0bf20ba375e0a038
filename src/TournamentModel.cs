/*
 * Plain data holders for a tournament: a Match pairs two teams with their goal counts, and a Round
 * collects matches.
 */
using System.Collections.Generic;

public class Match {
	public Match(Team teamOne, Team teamTwo, int goalsOne, int goalsTwo) {
		TeamOne = teamOne;
		TeamTwo = teamTwo;
		GoalsOne = goalsOne;
		GoalsTwo = goalsTwo;
	}

	public Team TeamOne {
		get; set;
	}

	public Team TeamTwo {
		get; set;
	}

	public int GoalsOne {
		get; set;
	}

	public int GoalsTwo {
		get; set;
	}
}

public class Round {
	public List<Match> matches = new List<Match>();
}
