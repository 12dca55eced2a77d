using UnityEngine;

/// <summary>
/// Moves its GUI item to _EndPos (viewport coordinates) when its screen enters, then turns itself
/// off, which tells the screen that the item is there. The screen turns it on.
/// </summary>
public class MenuItemEntryAnim : MonoBehaviour
{
	public Vector3 _EndPos;

	void Update()
	{
		transform.position = Vector3.MoveTowards(transform.position, _EndPos, 5f * Time.deltaTime);
		enabled = transform.position != _EndPos;
	}
}
