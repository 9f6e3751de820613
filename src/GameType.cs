/// <summary>
/// Race modes numbered from 1, so no mode has the value 0.
/// </summary>
public enum GameType
{
	RallyRace = 1,
	CheckpointChallenge = 2,
	HumanPursuit = 3,
	SmashAndCrash = 4
}
