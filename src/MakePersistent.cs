/*
 * On Awake, destroys itself if another object already has its non-empty tag. Otherwise it can
 * reparent itself under a shared MasterPrefabsRoot object, creating that object if needed, and it
 * is kept across scene loads.
 */
using UnityEngine;

public class MakePersistent : MonoBehaviour
{
	public bool IsChildOfPersistentRoot;

	public bool DestroySelfIfTagAlreadyExists = true;

	private void Awake()
	{
		if (this.DestroySelfIfTagAlreadyExists && gameObject.tag.Length > 0)
		{
			GameObject[] tagged = GameObject.FindGameObjectsWithTag(gameObject.tag);
			if (tagged.Length > 1)
			{
				Object.DestroyImmediate(gameObject);
				return;
			}
		}
		if (this.IsChildOfPersistentRoot)
		{
			GameObject root = GameObject.FindGameObjectWithTag("MasterPrefabsRoot");
			if (root == null)
			{
				root = new GameObject();
				root.name = "_MasterPrefabsRoot";
				// The tag is set before AddComponent because the new component's Awake runs at
				// once and reads it. Its DontDestroyOnLoad then keeps the root and its children
				// across scene loads.
				root.tag = "MasterPrefabsRoot";
				root.AddComponent<MakePersistent>();
			}
			transform.parent = root.transform;
		}
		Object.DontDestroyOnLoad(gameObject);
	}
}
