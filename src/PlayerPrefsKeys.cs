/// <summary>
/// Collects the PlayerPrefs key names. Settings, cash and sharing use fixed keys. Per-car keys are
/// built from the lowercased car Name plus a suffix, so a car named "Rally" gets "rally_speed".
/// Cars whose names differ only in case therefore share keys.
/// </summary>
public class PlayerPrefsKeys
{
	public const string ControlType = "control_type";
	public const string GarageSelectedCar = "garage_selected";
	public const string Cash = "cash";
	public const string Sound = "sound";
	public const string Music = "music";
	public const string TwitterShare = "twitter";
	public const string FacebookShare = "facebook";
	
	private static string CarPrefix (Car car)
	{
		return car.Name.ToLowerInvariant ();
	}
	
	public static string CarLocked (Car car)
	{
		return CarPrefix(car) + "_locked";
	}
	
	public static string CarSpeedLevel (Car car)
	{
		return CarPrefix(car) + "_speed";
	}
	
	public static string CarAccelerationLevel (Car car)
	{
		return CarPrefix(car) + "_acceleration";
	}
	
	public static string CarBrakingLevel (Car car)
	{
		return CarPrefix(car) + "_braking";
	}
	
	public static string CarHandlingLevel (Car car)
	{
		return CarPrefix(car) + "_handling";
	}
}
