/// <summary>
/// Общие настройки игры. language follows Localisation: 0 is Russian, any other value English.
/// </summary>
public class Settings {

	public static float sensetivity = 1;
	public static int language;

}
