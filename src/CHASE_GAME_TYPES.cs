public enum CHASE_GAME_TYPES
{
	CRIMINAL = 1,	// race
	TIME = 2,		// knock-out
	COP = 3,		// police
	PLANE = 4,		// smash with blades
	OUTRUN = 5		// shooting with weapons
}
