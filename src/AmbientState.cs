/// <summary>
/// Состояние звуковой среды, которое AmbientManager проигрывает. none значит, что ещё ничего не играло.
/// </summary>
public enum AmbientState {
	none,
	normal,
	fight,
	blowout
}
