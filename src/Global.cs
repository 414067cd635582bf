/// <summary>
/// Holds a single game-wide float constant, SpeedFactor, set to 3.2.
/// </summary>
public class Global
{
	public const float SpeedFactor = 3.2f;
}
