using UnityEngine;

/// <summary>
/// Filtro de bordes del escaner en la cámara; el shader que lo pinta es del render.
/// </summary>
public class EdgeFilterScript : MonoBehaviour {

	/// <summary>
	/// Public, so Unity serializes it and shows it in the inspector.
	/// </summary>
	public float GreenAmplifier;
}
