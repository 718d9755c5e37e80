/*
 * Destroys its own game object whenever this component becomes enabled.
 */
using UnityEngine;

public class DestroyOnEnable : MonoBehaviour
{
	private void OnEnable()
	{
		Object.Destroy(gameObject);
	}
}
