/// <summary>
/// Язык интерфейса, выбранный в Localisation.
/// </summary>
public enum Language {
	russian,
	english
}
