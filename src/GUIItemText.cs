/// <summary>
/// A text of a screen; its GUIText shows it.
/// </summary>
public class GUIItemText : GUIItem
{
}
