using UnityEngine;

/// <summary>
/// Holds two scene references; Update does nothing with them.
/// </summary>
public class EffectTest : MonoBehaviour
{
	public Transform Target;
	public Transform Start;

	// Update is called once per frame
	void Update ()
	{
	}
}
