/// <summary>
/// Indexes AudioManager.menuSounds.
/// </summary>
public enum MenuSounds
{
	GenericButton,
	ReturnHome,
	Typing,
	TypingFast
}
