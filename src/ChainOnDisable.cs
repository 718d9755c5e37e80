using UnityEngine;

public class ChainOnDisable : MonoBehaviour
{
	public GameObject[] to_enable;

	public GameObject[] to_disable;

	/// <summary>
	/// A null entry in either array throws and stops the remaining changes.
	/// </summary>
	private void OnDisable()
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
