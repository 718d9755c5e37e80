using UnityEngine;
using System.Collections.Generic;

// ObjectPoolManager replaces traditional Instantiate(prefab) and Destroy(gameobject) calls to avoid memory allocations
// Basic idea is to create a fixed set of gameobjects at startup and simply draw from that pool during gameplay rather than instantiate and destroy temp objects (which generates garbage)
// Can (and should) be made to be a lot more efficient using standard pool strategies
// ...but most classic implementations don't account for using a single pool to support different take-out time (used objects won't need to be released right away and generally have different lifetimes) so not using the canonical pool design exactly for this reason.

// Usage: When you need a new object, simply call ObjectPoolManager.Singleton.GetPoolInstance( prefab ) instead of Instantiate( prefab )
// When you no longer need that object, simply call ObjectPoolManager.Singleton.ReleasePoolInstance( instance ) instead of Destroy( intance )

public class ObjectPoolManager : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so calls made before any instance has woken find null here.
	/// </summary>
	static ObjectPoolManager s_pSingleton = null;

	// pool sizes must be defined in the engine
	[System.Serializable]
	public class PoolSizeData
	{
		public GameObject prefab;
		/// <summary>
		/// Read once, when the prefab's pool is first built; later edits do not resize an existing
		/// pool.
		/// </summary>
		public int pool_size;
	}
	public PoolSizeData[] pool_sizes;

	// data that the pool manager holds for each prefab handed to it
	public class ObjectPool
	{
		public int pool_size;
		/// <summary>
		/// Parallel arrays of length pool_size: index i of auto_release_time belongs to
		/// pooled_objects[i].
		/// </summary>
		public GameObject[] pooled_objects;
		public float[] auto_release_time;
	}
	
	// pool is a dictionary of ObjectPool indexed by prefab
	private Dictionary< GameObject, ObjectPool > PoolDictionary = new Dictionary<GameObject, ObjectPool>();
	
	// container for all the objects we're pooling at startup
	private GameObject pool_parent = null;


	// statics
	public static ObjectPoolManager Singleton { get { return s_pSingleton; } }
	
	// lifecycle
	void Awake()
	{
		s_pSingleton = this;
	}

	/// <summary>
	/// Counts down timers only for active objects; an inactive object keeps its timer frozen until
	/// it is taken out again.
	/// </summary>
	void Update()
	{
		// process all items that we've taken-out that are stored on the auto-release list
		foreach( KeyValuePair<GameObject, ObjectPool> kvp in PoolDictionary )
		{
			ObjectPool pool = kvp.Value;
			
			for( int i = 0; i < pool.pool_size; i++ )
			{
				if( pool.pooled_objects[i].activeSelf == false )
				{
					continue;
				}
				
				// Values of zero or below mean no auto release, so -1 marks a manual-release
				// object.
				if( pool.auto_release_time[i] > 0.0f )
				{
					pool.auto_release_time[i] -= Time.deltaTime;
					
					if( pool.auto_release_time[i] <= 0.0f )
					{
						// Only deactivates, so the dictionary being enumerated is not changed and
						// the foreach stays valid.
						ReleasePoolInstance( pool.pooled_objects[i] );
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Returns null once every object of this prefab is active; the pool never grows past its size.
	/// A positive auto_release_time in seconds releases the object after that long, e.g. 2.0 at 60
	/// fps takes about 120 frames.
	/// </summary>
	public GameObject GetPoolInstance( GameObject prefab, float auto_release_time = -1 )
	{
		if( PoolDictionary.ContainsKey( prefab ) == false )
		{
			GeneratePoolForObject( prefab );
		}
		
		// iterate the pool to find one that isn't active and return that
		for( int i = 0; i < PoolDictionary[prefab].pool_size; i++ )
		{
			if( PoolDictionary[prefab].pooled_objects[i].activeSelf == false )
			{
				// The object comes back with whatever transform and state it had when released;
				// callers must reset what they rely on.
				PoolDictionary[prefab].pooled_objects[i].SetActive( true );
				PoolDictionary[prefab].auto_release_time[i] = auto_release_time;
				return PoolDictionary[prefab].pooled_objects[i];
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// Needs pool_parent, which exists only after a pool has been generated. Releasing an already
	/// inactive object just reparents it again.
	/// </summary>
	public void ReleasePoolInstance( GameObject instance )
	{
		// reset the object to be a child of the pool parent to make it easier to inspect the pool in the editor
		instance.transform.parent = pool_parent.transform;
		
		// turn the object off
		instance.SetActive( false );
	}

	/// <summary>
	/// The objects of the old scene are not destroyed here; only the lookup is dropped, so the next
	/// request builds fresh ones.
	/// </summary>
	void OnLevelWasLoaded( int level )
	{
		// this manager can only pool objects of a single scene at a time
		// on scene change we have to throw away the object pool and rebuild as needed for that scene
		PoolDictionary.Clear();
	}

	private void GeneratePoolForObject( GameObject prefab )
	{
		// create the object pool parent to hold all the items we'll create
		if( pool_parent == null )
		{
			// Created lazily by the first pool request, as a plain scene object.
			pool_parent = new GameObject( "_POOL_PARENT" );
		}
		
		// find pool size for this prefab
		int pool_size = GetPoolSizeForPrefab( prefab );
		
		// create the pool
		PoolDictionary.Add( prefab, new ObjectPool() );
		PoolDictionary[prefab].pool_size = pool_size;
		PoolDictionary[prefab].pooled_objects = new GameObject[pool_size];
		PoolDictionary[prefab].auto_release_time = new float[pool_size];
		for( int i = 0; i < pool_size; i++ )
		{
			PoolDictionary[prefab].pooled_objects[i] = GameObject.Instantiate( prefab ) as GameObject;
			// Appends the index, e.g. "Bullet(Clone)_3", so pooled copies can be told apart in the
			// hierarchy.
			PoolDictionary[prefab].pooled_objects[i].name = PoolDictionary[prefab].pooled_objects[i].name + "_" + i.ToString();
			PoolDictionary[prefab].pooled_objects[i].transform.parent = pool_parent.transform;
			// Inactive means available; GetPoolInstance relies on activeSelf alone to find a free
			// slot.
			PoolDictionary[prefab].pooled_objects[i].SetActive( false );
			PoolDictionary[prefab].auto_release_time[i] = -1.0f;
		}
	}
	
	/// <summary>
	/// Returns the first matching entry, so a duplicated prefab in pool_sizes uses its earliest
	/// size. Falls back to 10 and logs a warning.
	/// </summary>
	private int GetPoolSizeForPrefab( GameObject prefab )
	{
		// default in case we don't find the prefab in our list
		int pool_size = 10;
		
		for( int i = 0; i < pool_sizes.Length; i++ )
		{
			if( pool_sizes[i].prefab == prefab )
			{
				return pool_sizes[i].pool_size;
			}
		}
		
		// if we didn't find pool size data for the prefab, warn and use default size
		Debug.LogWarning( "GetPoolSizeForPrefab returning default value -- ObjectPoolManager on GameEngine should define size of instance pool for prefab: " + prefab );
		return pool_size;
	}
}
