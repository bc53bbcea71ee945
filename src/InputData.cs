using UnityEngine;

/// <summary>
/// One input of the frame; whoever handles it marks it processed.
/// </summary>
public class InputData
{
	public Vector3 position;
	public bool processed;
}
