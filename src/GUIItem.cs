using UnityEngine;

/// <summary>
/// A GUI element of a screen. Its GUITexture or GUIText shows it and takes the hit test.
/// </summary>
public class GUIItem : MonoBehaviour
{
}
