using UnityEngine;

public class ChainOnEnable : MonoBehaviour
{
	public GameObject[] to_enable;

	public GameObject[] to_disable;

	/// <summary>
	/// Runs on every enable, including the first; a null entry throws.
	/// </summary>
	private void OnEnable()
	{
		foreach (GameObject gameObject in this.to_enable)
		{
			gameObject.SetActive(true);
		}
		foreach (GameObject gameObject2 in this.to_disable)
		{
			gameObject2.SetActive(false);
		}
	}
}
