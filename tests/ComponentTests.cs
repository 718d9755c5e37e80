/*
 * Drives the components through the stub engine, one fresh scene per test. Each test builds its
 * objects inactive with Make, sets their fields, then activates them, so Awake and OnEnable see
 * the fields. Engine.Frame then runs Start, Update and the queued destroys, and the assertions
 * read activeSelf, the stub's null rule or, for fades, a private field reached by reflection. The
 * scene is static and shared, so a test that marks objects persistent destroys them itself before
 * it ends.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class ComponentTests
{
	/// <summary>
	/// xUnit builds a new instance for each test, so this clearing runs before every test.
	/// </summary>
	public ComponentTests()
	{
		// a fresh scene: whatever another test left is destroyed
		Engine.LoadLevel( 0 );
	}

	// An inactive object, so that fields are set before it wakes, as a scene has them.
	static GameObject Make( string name, string tag = "" )
	{
		GameObject obj = new GameObject( name );
		obj.tag = tag;
		obj.SetActive( false );
		return obj;
	}

	static Collider2D Collider( string tag )
	{
		GameObject obj = new GameObject( "Collider" );
		obj.tag = tag;
		return obj.AddComponent<Collider2D>();
	}

	/// <summary>
	/// The strategy is set while the object is inactive, and the one Frame runs Start and a first
	/// Update, so the fade's starting state is in place before any trigger is sent.
	/// </summary>
	static AlphaFadeTrigger Fade( AlphaFadeTrigger.FadeStrategy strategy )
	{
		GameObject obj = Make( "Web" );
		AlphaFadeTrigger trigger = obj.AddComponent<AlphaFadeTrigger>();
		trigger.fade_strategy = strategy;
		obj.SetActive( true );
		Engine.Frame( 0.25f );
		return trigger;
	}

	// Steps three frames of 0.25 s, enough for a fade of 0.5 s to start and end, and reads the
	// private alpha as the engine would reach it.
	static float AlphaAfterFade( AlphaFadeTrigger trigger )
	{
		for( int i = 0; i < 3; i++ )
			Engine.Frame( 0.25f );
		object interp = typeof( AlphaFadeTrigger ).GetField( "alpha_interp", BindingFlags.NonPublic | BindingFlags.Instance ).GetValue( trigger );
		return ( (SmoothInterpolator1D)interp ).GetValue();
	}

	[Fact]
	public void SpiderEnteringFadesInAndLeavingFadesOut()
	{
		AlphaFadeTrigger trigger = Fade( AlphaFadeTrigger.FadeStrategy.FADE_IN_WHEN_COLLIDING );
		Collider2D spider = Collider( "Spider" );
		// With no contact the fade-in strategy must rest at 0, so the 1 that follows comes from
		// the enter alone.
		Assert.Equal( 0f, AlphaAfterFade( trigger ) );
		Engine.TriggerEnter2D( trigger.gameObject, spider );
		Assert.Equal( 1f, AlphaAfterFade( trigger ) );
		Engine.TriggerExit2D( trigger.gameObject, spider );
		Assert.Equal( 0f, AlphaAfterFade( trigger ) );
	}

	[Fact]
	public void UntaggedObjectDoesNotFade()
	{
		AlphaFadeTrigger trigger = Fade( AlphaFadeTrigger.FadeStrategy.FADE_IN_WHEN_COLLIDING );
		Engine.TriggerEnter2D( trigger.gameObject, Collider( "" ) );
		Assert.Equal( 0f, AlphaAfterFade( trigger ) );
	}

	[Fact]
	public void OverlappingSpidersHoldTheFadeUntilTheLastLeaves()
	{
		AlphaFadeTrigger trigger = Fade( AlphaFadeTrigger.FadeStrategy.FADE_IN_WHEN_COLLIDING );
		Collider2D first = Collider( "Spider" );
		Collider2D second = Collider( "Spider" );
		Engine.TriggerEnter2D( trigger.gameObject, first );
		Engine.TriggerEnter2D( trigger.gameObject, second );
		// One spider of two leaving must not reverse the fade; alpha only returns to 0 after the
		// last exit.
		Engine.TriggerExit2D( trigger.gameObject, first );
		Assert.Equal( 1f, AlphaAfterFade( trigger ) );
		Engine.TriggerExit2D( trigger.gameObject, second );
		Assert.Equal( 0f, AlphaAfterFade( trigger ) );
	}

	[Fact]
	public void PermanentFadeRunsOnceAndNeverReverses()
	{
		AlphaFadeTrigger trigger = Fade( AlphaFadeTrigger.FadeStrategy.FADE_IN_WHEN_COLLIDING_PERMANENT );
		Collider2D spider = Collider( "Spider" );
		Engine.TriggerEnter2D( trigger.gameObject, spider );
		// One Update runs while the spider is on the web, before the exit is sent.
		Engine.Frame( 0.25f );
		Engine.TriggerExit2D( trigger.gameObject, spider );
		Assert.Equal( 1f, AlphaAfterFade( trigger ) );
		Engine.TriggerEnter2D( trigger.gameObject, spider );
		Engine.TriggerExit2D( trigger.gameObject, spider );
		Assert.Equal( 1f, AlphaAfterFade( trigger ) );
	}

	[Fact]
	public void FadeOutStrategyStartsOpaqueAndFadesOut()
	{
		AlphaFadeTrigger trigger = Fade( AlphaFadeTrigger.FadeStrategy.FADE_OUT_WHEN_COLLIDING );
		Assert.Equal( 1f, AlphaAfterFade( trigger ) );
		Engine.TriggerEnter2D( trigger.gameObject, Collider( "Spider" ) );
		Assert.Equal( 0f, AlphaAfterFade( trigger ) );
	}

	[Fact]
	public void ChainsSwitchTheirListsOnEnableAndDisable()
	{
		GameObject panel = Make( "Panel" );
		GameObject hud = new GameObject( "Hud" );
		GameObject menu = Make( "Menu" );
		ChainOnEnable on_enable = menu.AddComponent<ChainOnEnable>();
		on_enable.to_enable = new GameObject[] { panel };
		on_enable.to_disable = new GameObject[] { hud };
		ChainOnDisable on_disable = menu.AddComponent<ChainOnDisable>();
		on_disable.to_enable = new GameObject[] { hud };
		on_disable.to_disable = new GameObject[] { panel };
		menu.SetActive( true );
		Assert.True( panel.activeSelf );
		Assert.False( hud.activeSelf );
		menu.SetActive( false );
		Assert.False( panel.activeSelf );
		Assert.True( hud.activeSelf );
	}

	[Fact]
	public void ActivatesOthersAndSkipsDestroyedEntries()
	{
		GameObject gone = Make( "Gone" );
		// The destroyed object stays in the array but equals null by the stub's rule; SetActive on
		// it would throw, so the test passes only if the component skips it and goes on to the
		// button.
		Object.DestroyImmediate( gone );
		GameObject button = Make( "Button" );
		GameObject dialog = Make( "Dialog" );
		dialog.AddComponent<UIActivateOthersWhenActive>().to_activate = new GameObject[] { gone, button };
		dialog.SetActive( true );
		Assert.True( button.activeSelf );
	}

	[Fact]
	public void TimerDeactivatesAfterItsTimeAndRestartsOnEnable()
	{
		GameObject popup = new GameObject( "Popup" );
		GameObject timer = Make( "Timer" );
		DeactivateOnTimer deactivate = timer.AddComponent<DeactivateOnTimer>();
		deactivate.time_before_deactivation = 0.5f;
		deactivate.deactivate_game_object = popup;
		timer.SetActive( true );
		Engine.Frame( 0.25f );
		Engine.Frame( 0.25f );
		// Two frames make 0.5 s, the timer's time. The popup must still be on at the check, 0.5 s
		// after the re-enable; had the count not restarted on enable, 1.0 s would have passed by
		// then. The next frame, at 0.75 s, turns it off.
		timer.SetActive( false );
		timer.SetActive( true );
		Engine.Frame( 0.25f );
		Engine.Frame( 0.25f );
		Assert.True( popup.activeSelf );
		Engine.Frame( 0.25f );
		Assert.False( popup.activeSelf );
	}

	[Fact]
	public void DestroyOnEnableRemovesTheObjectAtFrameEnd()
	{
		GameObject spark = Make( "Spark" );
		spark.AddComponent<DestroyOnEnable>();
		spark.SetActive( true );
		// Destroy only queues the object, so it stays live until the frame ends.
		Assert.True( spark != null );
		Engine.Frame( 0.25f );
		Assert.True( spark == null );
	}

	[Fact]
	public void PersistentObjectSurvivesLoadsAndDuplicatesDestroyThemselves()
	{
		GameObject music = Make( "Music", "Music" );
		music.AddComponent<MakePersistent>().IsChildOfPersistentRoot = true;
		music.SetActive( true );
		GameObject level = new GameObject( "Level" );
		// LoadLevel destroys every object that is not marked persistent, itself or through a
		// parent. Music surviving while level goes shows that its component marked it or the root
		// it was put under.
		Engine.LoadLevel( 1 );
		Assert.True( level == null );
		Assert.True( music != null );
		GameObject root = music.transform.parent.gameObject;
		Assert.Equal( "_MasterPrefabsRoot", root.name );
		GameObject copy = Make( "Music", "Music" );
		copy.AddComponent<MakePersistent>();
		copy.SetActive( true );
		// This is checked before any Frame, so the duplicate must remove itself at once, not
		// through Destroy, which the stub defers to the frame's end.
		Assert.True( copy == null );
		// The root persists, so the next constructor's LoadLevel would keep it; DestroyImmediate
		// removes it, and through Kill the music under it.
		Object.DestroyImmediate( root );
	}

	static ObjectPoolManager Pool( int pool_size, GameObject prefab )
	{
		GameObject obj = Make( "GameEngine" );
		ObjectPoolManager pool = obj.AddComponent<ObjectPoolManager>();
		ObjectPoolManager.PoolSizeData size = new ObjectPoolManager.PoolSizeData();
		size.prefab = prefab;
		size.pool_size = pool_size;
		pool.pool_sizes = new ObjectPoolManager.PoolSizeData[] { size };
		obj.SetActive( true );
		return pool;
	}

	[Fact]
	public void PoolReusesAReleasedInstanceAndReturnsNullWhenUsedUp()
	{
		GameObject bullet = Make( "Bullet" );
		ObjectPoolManager pool = Pool( 2, bullet );
		GameObject first = pool.GetPoolInstance( bullet );
		pool.ReleasePoolInstance( first );
		Assert.False( first.activeSelf );
		Assert.Same( first, pool.GetPoolInstance( bullet ) );
		Assert.True( first.activeSelf );
		// Assert.Null and NotNull check the plain reference, not the stub's null rule, so the
		// third request must return a true null.
		Assert.NotNull( pool.GetPoolInstance( bullet ) );
		Assert.Null( pool.GetPoolInstance( bullet ) );
	}

	[Fact]
	public void PoolReleasesAfterTheAutoReleaseTime()
	{
		GameObject bullet = Make( "Bullet" );
		ObjectPoolManager pool = Pool( 2, bullet );
		GameObject timed = pool.GetPoolInstance( bullet, 0.5f );
		GameObject kept = pool.GetPoolInstance( bullet );
		Engine.Frame( 0.25f );
		Assert.True( timed.activeSelf );
		// At 0.25 s the timed instance is still on and at 0.5 s it is released; the untimed one
		// stays on.
		Engine.Frame( 0.25f );
		Assert.False( timed.activeSelf );
		Assert.True( kept.activeSelf );
	}

	[Fact]
	public void PoolDefaultsToTenForAnUnlistedPrefab()
	{
		ObjectPoolManager pool = Pool( 2, Make( "Bullet" ) );
		GameObject rock = Make( "Rock" );
		for( int i = 0; i < 10; i++ )
			Assert.NotNull( pool.GetPoolInstance( rock ) );
		Assert.Null( pool.GetPoolInstance( rock ) );
	}

	[Fact]
	public void PoolIsRebuiltAfterALevelLoad()
	{
		GameObject bullet = Make( "Bullet" );
		ObjectPoolManager pool = Pool( 1, bullet );
		Object.DontDestroyOnLoad( bullet );
		Object.DontDestroyOnLoad( pool.gameObject );
		GameObject before = pool.GetPoolInstance( bullet );
		Engine.LoadLevel( 1 );
		// == applies the stub's rule here. The instance taken before the load is expected to be
		// destroyed although the pool and the prefab were kept, and a new request must give a live
		// instance with a parent.
		Assert.True( before == null );
		GameObject after = pool.GetPoolInstance( bullet );
		Assert.True( after != null );
		Assert.True( after.transform.parent != null );
		// Both were marked persistent, so only DestroyImmediate clears them for the next test.
		Object.DestroyImmediate( pool.gameObject );
		Object.DestroyImmediate( bullet );
	}
}
