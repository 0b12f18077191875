using UnityEngine;

public class plateformer_camera : MonoBehaviour
{
public Transform Target;
public float distanceFromPlayer = 9;

/// <summary>
/// LateUpdate runs after movement in Update, so the camera uses this frame's final target position.
/// </summary>
public void LateUpdate()
{
	
	// Positionne la camera directement derriere la target
	transform.position = Target.position - new Vector3(0, 0, distanceFromPlayer);


}
}
