/// <summary>
/// Stage type saved through GameData.SaveStageType: 0 a stage from stage select, 1 endless mode.
/// </summary>
public enum GameMode
{
    Adventrue,
    Endless
}
