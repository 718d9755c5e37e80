// The start: plays the engine's part for the scripts of src/ through the stand-in's driver. It
// builds one small scene, steps frames and prints what happens.
using System.Reflection;
using UnityEngine;

public static class Program
{
	// Creates an inactive object, so that a scene's fields can be set before it wakes.
	static GameObject Inactive( string name, string tag = "" )
	{
		GameObject obj = new GameObject( name );
		obj.tag = tag;
		obj.SetActive( false );
		return obj;
	}

	static string State( GameObject obj )
	{
		return obj == null ? obj.name + " gone" : obj.name + ( obj.activeSelf ? " on" : " off" );
	}

	static void Main()
	{
		// the pool: two bullets for one prefab, which like an asset stays inactive and outlives loads
		GameObject bullet = Inactive( "Bullet" );
		Object.DontDestroyOnLoad( bullet );
		GameObject engine = Inactive( "GameEngine" );
		ObjectPoolManager pool = engine.AddComponent<ObjectPoolManager>();
		ObjectPoolManager.PoolSizeData size = new ObjectPoolManager.PoolSizeData();
		size.prefab = bullet;
		size.pool_size = 2;
		pool.pool_sizes = new ObjectPoolManager.PoolSizeData[] { size };
		engine.SetActive( true );
		GameObject first = ObjectPoolManager.Singleton.GetPoolInstance( bullet );
		GameObject second = ObjectPoolManager.Singleton.GetPoolInstance( bullet, 0.5f );
		System.Console.WriteLine( "pool: " + first.name + ", then " + second.name + " released after 0.5 s" );
		System.Console.WriteLine( "pool: a third request gives " + ( ObjectPoolManager.Singleton.GetPoolInstance( bullet ) == null ? "null" : "an object" ) );

		// a popup that a timer turns off after 0.6 s
		GameObject popup = new GameObject( "Popup" );
		GameObject timer = Inactive( "Timer" );
		DeactivateOnTimer deactivate = timer.AddComponent<DeactivateOnTimer>();
		deactivate.time_before_deactivation = 0.6f;
		deactivate.deactivate_game_object = popup;
		timer.SetActive( true );

		// a menu that switches its panel and hud, and a dialog that turns on its button
		GameObject panel = Inactive( "Panel" );
		GameObject hud = new GameObject( "Hud" );
		GameObject menu = Inactive( "Menu" );
		ChainOnEnable on_enable = menu.AddComponent<ChainOnEnable>();
		on_enable.to_enable = new GameObject[] { panel };
		on_enable.to_disable = new GameObject[] { hud };
		ChainOnDisable on_disable = menu.AddComponent<ChainOnDisable>();
		on_disable.to_enable = new GameObject[] { hud };
		on_disable.to_disable = new GameObject[] { panel };
		GameObject button = Inactive( "Button" );
		GameObject dialog = Inactive( "Dialog" );
		dialog.AddComponent<UIActivateOthersWhenActive>().to_activate = new GameObject[] { button };
		menu.SetActive( true );
		dialog.SetActive( true );
		System.Console.WriteLine( "menu enabled: " + State( panel ) + ", " + State( hud ) + "; dialog enabled: " + State( button ) );
		menu.SetActive( false );
		System.Console.WriteLine( "menu disabled: " + State( panel ) + ", " + State( hud ) );

		// a spark that removes itself once enabled
		GameObject spark = Inactive( "Spark" );
		spark.AddComponent<DestroyOnEnable>();
		spark.SetActive( true );

		for( int frame = 1; frame <= 3; frame++ )
		{
			Engine.Frame( 0.25f );
			System.Console.WriteLine( "frame " + frame + ": " + State( first ) + ", " + State( second ) + ", " + State( popup ) + ", " + State( spark ) );
		}

		// music that persists under the master root, beside a level object that does not
		GameObject music = Inactive( "Music", "Music" );
		music.AddComponent<MakePersistent>().IsChildOfPersistentRoot = true;
		music.SetActive( true );
		GameObject level = new GameObject( "Level" );
		Engine.LoadLevel( 1 );
		System.Console.WriteLine( "level loaded: " + State( music ) + " under " + music.transform.parent.gameObject.name + ", " + State( level ) );
		GameObject music_copy = Inactive( "Music copy", "Music" );
		music_copy.AddComponent<MakePersistent>();
		music_copy.SetActive( true );
		System.Console.WriteLine( "second music: " + State( music_copy ) );

		// a web that fades in while a spider is on it
		GameObject web = Inactive( "Web" );
		AlphaFadeTrigger fade = web.AddComponent<AlphaFadeTrigger>();
		fade.fade_strategy = AlphaFadeTrigger.FadeStrategy.FADE_IN_WHEN_COLLIDING;
		web.SetActive( true );
		GameObject spider = new GameObject( "Spider" );
		spider.tag = "Spider";
		Collider2D spider_collider = spider.AddComponent<Collider2D>();
		// the engine reaches private members; so does the example, to show the alpha
		SmoothInterpolator1D alpha = (SmoothInterpolator1D)typeof( AlphaFadeTrigger ).GetField( "alpha_interp", BindingFlags.NonPublic | BindingFlags.Instance ).GetValue( fade );
		for( int frame = 1; frame <= 8; frame++ )
		{
			if( frame == 2 )
				Engine.TriggerEnter2D( web, spider_collider );
			if( frame == 5 )
				Engine.TriggerExit2D( web, spider_collider );
			Engine.Frame( 0.25f );
			System.Console.WriteLine( "web frame " + frame + ": alpha " + alpha.GetValue() );
		}

		// helpers
		Vector2 crossing;
		TSMath.LineSegmentIntersect( new LineSegment( 0, 0, 2, 2 ), new LineSegment( 0, 2, 2, 0 ), out crossing );
		System.Console.WriteLine( "segments cross at " + crossing );
		// clockwise, the winding that Contains expects
		Poly2D square = new Poly2D();
		square.AddVert( new Vector2( 0, 0 ) );
		square.AddVert( new Vector2( 0, 4 ) );
		square.AddVert( new Vector2( 4, 4 ) );
		square.AddVert( new Vector2( 4, 0 ) );
		System.Console.WriteLine( "square: area " + square.Area + ", contains (1,1) " + square.Contains( new Vector2( 1, 1 ) ) + ", contains (5,1) " + square.Contains( new Vector2( 5, 1 ) ) );
		float angle_A = 0, angle_B = 0;
		bool reachable = TSMath.CalculateJumpAngle( ref angle_A, ref angle_B, 10, 10, Vector2.zero, new Vector2( 5, 0 ) );
		System.Console.WriteLine( "jump to (5,0) at speed 10: reachable " + reachable + ", angles " + angle_A + " and " + angle_B );
		TSUtils.DrawGizmo_JumpArc( Vector2.zero, new Vector2( 5, 0 ), TSMath.DegreesToVector2( angle_B ) * 10, new Vector2( 0, -10 ), 0.05f, 75, 0.5f );
		System.Console.WriteLine( "jump arc: " + Gizmos.Lines.Count + " lines drawn" );
	}
}
