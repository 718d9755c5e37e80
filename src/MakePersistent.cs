using System;
using UnityEngine;

public class MakePersistent : MonoBehaviour
{
	public bool IsChildOfPersistentRoot;

	public bool DestroySelfIfTagAlreadyExists = true;

	private void Awake()
	{
		// Untagged objects skip the duplicate check. The search includes this object, so more than
		// one match means another copy exists.
		if (this.DestroySelfIfTagAlreadyExists && base.gameObject.tag.Length > 0)
		{
			GameObject[] array = GameObject.FindGameObjectsWithTag(base.gameObject.tag);
			if (array.Length > 1)
			{
				// Immediate destroy keeps this copy from being found by later Awake searches in
				// the same load.
				UnityEngine.Object.DestroyImmediate(base.gameObject);
				return;
			}
		}
		if (this.IsChildOfPersistentRoot)
		{
			GameObject gameObject = GameObject.FindGameObjectWithTag("MasterPrefabsRoot");
			if (gameObject == null)
			{
				gameObject = new GameObject();
				gameObject.name = "_MasterPrefabsRoot";
				gameObject.tag = "MasterPrefabsRoot";
				// The created root also persists; its MakePersistent runs Awake and survives
				// loads.
				gameObject.AddComponent<MakePersistent>();
			}
			base.transform.parent = gameObject.transform;
		}
		UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
	}
}
