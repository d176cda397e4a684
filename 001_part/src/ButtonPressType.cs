/// <summary>
/// When a button reacts: release, press, both, repeat, toggle or tab.
/// </summary>
public enum ButtonPressType
{
	onRelease,
	onPress,
	both,
	repeat,
	toggle,
	tab
}
