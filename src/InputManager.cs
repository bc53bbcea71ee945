using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Gathers the player's taps of the frame.
/// </summary>
public class InputManager : MonoBehaviour
{
	public static List<InputData> inputData = new List<InputData>();

	void Update()
	{
		inputData.Clear();
		if (Input.GetMouseButtonDown(0))
			inputData.Add(new InputData { position = Input.mousePosition });
	}
}
