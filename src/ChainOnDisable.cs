/*
 * On disable, activates each to_enable object, then deactivates each to_disable object, so an
 * object listed in both ends up inactive.
 */
using UnityEngine;

public class ChainOnDisable : MonoBehaviour
{
	public GameObject[] to_enable;

	public GameObject[] to_disable;

	private void OnDisable()
	{
		foreach (GameObject obj in this.to_enable)
		{
			obj.SetActive(true);
		}
		foreach (GameObject obj in this.to_disable)
		{
			obj.SetActive(false);
		}
	}
}
