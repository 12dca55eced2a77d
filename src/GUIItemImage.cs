/// <summary>
/// An image of a screen; its GUITexture shows it.
/// </summary>
public class GUIItemImage : GUIItem
{
}
