/// <summary>
/// A button of a screen: its screen takes a release over it as a tap.
/// </summary>
public class GUIItemButton : GUIItem
{
}
