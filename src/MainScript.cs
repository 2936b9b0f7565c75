using UnityEngine;

/// <summary>
/// The player's script on rb: Start puts the player back at the start point, the origin, so
/// EndGame begins the next run there.
/// </summary>
public class MainScript : MonoBehaviour
{
	public void Start()
	{
		transform.position = Vector3.zero;
	}
}
