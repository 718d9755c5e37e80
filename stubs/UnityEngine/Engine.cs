// Stand-in for the Unity engine: the host's part, a small driver that steps frames, loads levels
// and reports 2D trigger contacts, sending each message by name as the engine does.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<GameObject> pending_destroy = new List<GameObject>();

		// Start once before a component's first Update, Update on active objects, then the
		// pending Destroy calls.
		public static void Frame( float deltaTime )
		{
			Time.deltaTime = deltaTime;
			foreach( Component component in AllComponents() )
			{
				if( component == null || !component.gameObject.active )
					continue;
				if( !component.started )
				{
					component.started = true;
					Send( component, "Start" );
				}
				Send( component, "Update" );
			}
			foreach( GameObject obj in pending_destroy.ToArray() )
				obj.Kill();
			pending_destroy.Clear();
		}

		// Destroys every object that neither itself nor a parent passed to DontDestroyOnLoad,
		// then sends OnLevelWasLoaded to the components left.
		public static void LoadLevel( int level )
		{
			foreach( GameObject obj in objects.ToArray() )
			{
				if( !Persists( obj ) )
					obj.Kill();
			}
			foreach( Component component in AllComponents() )
			{
				if( component != null && component.gameObject.active )
					Send( component, "OnLevelWasLoaded", level );
			}
		}

		public static void TriggerEnter2D( GameObject trigger, Collider2D other )
		{
			SendToObject( trigger, "OnTriggerEnter2D", other );
		}

		public static void TriggerExit2D( GameObject trigger, Collider2D other )
		{
			SendToObject( trigger, "OnTriggerExit2D", other );
		}

		private static bool Persists( GameObject obj )
		{
			for( Transform t = obj.transform; t != null; t = t.parent )
			{
				if( t.gameObject.persistent )
					return true;
			}
			return false;
		}

		private static List<Component> AllComponents()
		{
			return objects.SelectMany( obj => obj.components ).ToList();
		}

		private static void SendToObject( GameObject obj, string message, object arg )
		{
			if( obj == null || !obj.active )
				return;
			foreach( Component component in obj.components.ToArray() )
				Send( component, message, arg );
		}

		// Calls the component's own method of that name, private or public, if it has one.
		internal static void Send( Component component, string message, params object[] args )
		{
			MethodInfo method = component.GetType().GetMethod( message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic );
			if( method != null )
				method.Invoke( component, BindingFlags.DoNotWrapExceptions, null, args, null );
		}
	}
}
