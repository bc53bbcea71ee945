using UnityEngine;

/// <summary>
/// A button or other part of a menu that can be made unusable, and hidden.
/// </summary>
public class UIElement : MonoBehaviour
{
	public bool elementEnabled = true;

	public void Enable()
	{
		elementEnabled = true;
		SetVisible(true);
	}

	/// <summary>
	/// Leaves the element visible but unusable.
	/// </summary>
	public void Disable()
	{
		Disable(false);
	}

	public void Disable(bool hide)
	{
		elementEnabled = false;
		if (hide)
			SetVisible(false);
	}

	void SetVisible(bool visible)
	{
		foreach (Renderer r in GetComponentsInChildren<Renderer>())
			r.enabled = visible;
	}
}
