/// <summary>
/// Enums naming game modes, game states, goal kinds and input phases.
/// </summary>
public enum egGameMode
{
	None,
	Arcade,
	Classic
}

public enum egGameState
{
	None,
	GamePlay,
	GameOver,
	Pause
}

public enum egGoalType
{
	Normal,
	Direct,
	BoardToRing,
	Missed
}

public enum geInputState
{
	None,
	Idle,
	Hold,
	Throw,
	Relax
}
