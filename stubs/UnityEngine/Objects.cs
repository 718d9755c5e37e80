// Stand-in for the Unity engine: objects, game objects and their components, as src/ calls them.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		// Unity's null rule: a destroyed object equals null and is false as a bool.
		public static bool operator ==( Object a, Object b )
		{
			bool a_gone = (object)a == null || a.destroyed;
			bool b_gone = (object)b == null || b.destroyed;
			if( a_gone || b_gone )
				return a_gone && b_gone;
			return ReferenceEquals( a, b );
		}

		public static bool operator !=( Object a, Object b ) { return !( a == b ); }
		public static implicit operator bool( Object obj ) { return obj != null; }
		public override bool Equals( object other ) { return ReferenceEquals( this, other ); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		public static Object Instantiate( Object original )
		{
			// Only a GameObject can be cloned here; a component throws InvalidCastException. Unity
			// would clone the component's whole object and return the copied component.
			return ( (GameObject)original ).Clone();
		}

		// Takes effect at the end of the frame.
		public static void Destroy( Object obj )
		{
			Engine.pending_destroy.Add( (GameObject)obj );
		}

		public static void DestroyImmediate( Object obj )
		{
			( (GameObject)obj ).Kill();
		}

		public static void DontDestroyOnLoad( Object target )
		{
			( (GameObject)target ).persistent = true;
		}
	}

	public class GameObject : Object
	{
		public string tag = "";
		public readonly Transform transform = new Transform();
		internal bool active = true;
		internal bool persistent;
		internal readonly List<Component> components = new List<Component>();

		public GameObject() : this( "New Game Object" )
		{
		}

		public GameObject( string name )
		{
			this.name = name;
			transform.gameObject = this;
			Engine.objects.Add( this );
		}

		public bool activeSelf { get { return active; } }

		public void SetActive( bool value )
		{
			if( destroyed )
				throw new System.InvalidOperationException( "The GameObject " + name + " has been destroyed." );
			if( value == active )
				return;
			active = value;
			foreach( Component component in components.ToArray() )
			{
				if( value )
					component.Enable();
				else
					Engine.Send( component, "OnDisable" );
			}
		}

		public T AddComponent<T>() where T : Component, new()
		{
			return (T)Add( new T() );
		}

		private Component Add( Component component )
		{
			component.gameObject = this;
			components.Add( component );
			if( active )
				component.Enable();
			return component;
		}

		// Live, active objects only.
		public static GameObject[] FindGameObjectsWithTag( string tag )
		{
			return Engine.objects.FindAll( obj => obj.active && obj.tag == tag ).ToArray();
		}

		public static GameObject FindGameObjectWithTag( string tag )
		{
			// A tag that is not defined gives null in this stub, unlike Unity, which throws.
			return Engine.objects.Find( obj => obj.active && obj.tag == tag );
		}

		// A copy with the tag, the active state and each component's public fields, woken as
		// the original would be.
		internal GameObject Clone()
		{
			// Unlike Unity, the copy gets no children and no private serialized fields, and a
			// public array field shares the original's array instead of copying it.
			GameObject copy = new GameObject( name + "(Clone)" );
			copy.tag = tag;
			copy.active = false;
			foreach( Component component in components )
			{
				Component component_copy = (Component)System.Activator.CreateInstance( component.GetType() );
				foreach( FieldInfo field in component.GetType().GetFields() )
					field.SetValue( component_copy, field.GetValue( component ) );
				copy.Add( component_copy );
			}
			copy.SetActive( active );
			return copy;
		}

		// Sends OnDisable, then destroys the object with its children.
		internal void Kill()
		{
			if( destroyed )
				return;
			SetActive( false );
			foreach( GameObject child in Engine.objects.FindAll( obj => obj.transform.parent == transform ) )
				child.Kill();
			destroyed = true;
			transform.destroyed = true;
			foreach( Component component in components )
				component.destroyed = true;
			Engine.objects.Remove( this );
		}
	}

	public class Component : Object
	{
		internal bool awoken;
		internal bool started;

		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		// Awake once, then OnEnable, unless Awake removed or deactivated the object.
		internal void Enable()
		{
			if( !awoken )
			{
				awoken = true;
				Engine.Send( this, "Awake" );
			}
			if( gameObject.active && !destroyed )
				Engine.Send( this, "OnEnable" );
		}
	}

	public class Transform : Component
	{
		public Transform parent;
	}

	public class MonoBehaviour : Component
	{
	}

	public class Collider2D : Component
	{
	}
}
