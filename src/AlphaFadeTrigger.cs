/*
 * Tracks an alpha value between 0 and 1 that fades as objects tagged "Spider" enter and leave this
 * object's 2D trigger. The trigger callbacks only change a count. Each Update advances the
 * interpolator, then a state machine reads the count through ShouldFadeIn and ShouldFadeOut to
 * start or reverse a fade. The permanent strategies allow a single fade, which ends in FINISHED.
 */
using UnityEngine;

public class AlphaFadeTrigger : MonoBehaviour
{
	private FadeState fade_state = FadeState.VISIBLE;

	/// <summary>
	/// Set when a permanent strategy starts its only fade; after that both Should methods return
	/// false, so that fade runs to FINISHED without being reversed.
	/// </summary>
	private bool bTriggeredOnlyFade;

	public FadeStrategy fade_strategy;

	/// <summary>
	/// Number of Spider-tagged colliders currently overlapping; it is a count rather than a flag,
	/// so with two inside, one leaving (2 to 1) still counts as colliding.
	/// </summary>
	private int collider_ref_count;

	public float fade_out_time = 0.5f;

	public float fade_in_time = 0.5f;

	private SmoothInterpolator1D alpha_interp = new SmoothInterpolator1D();

	private void Start()
	{
		if (this.fade_strategy == FadeStrategy.FADE_IN_WHEN_COLLIDING || this.fade_strategy == FadeStrategy.FADE_IN_WHEN_COLLIDING_PERMANENT)
		{
			// Zero-duration setups fix alpha at the resting value: 0 for the fade-in strategies
			// and 1 for the fade-out ones.
			this.alpha_interp.Setup(0f, 0f, 0f, INTERP.Linear, 0f);
			this.fade_state = FadeState.INVISIBLE;
		}
		else if (this.fade_strategy == FadeStrategy.FADE_OUT_WHEN_COLLIDING || this.fade_strategy == FadeStrategy.FADE_OUT_WHEN_COLLIDING_PERMANENT)
		{
			this.alpha_interp.Setup(1f, 1f, 0f, INTERP.Linear, 0f);
			this.fade_state = FadeState.VISIBLE;
		}
	}

	private void Update()
	{
		bool bFadeDone = this.alpha_interp.Interpolate(Time.deltaTime);
		switch (this.fade_state)
		{
		case FadeState.FADING_OUT:
			if (this.ShouldFadeIn())
			{
				// Starting from the current value lets a reversed fade continue from partway: a
				// fade-out stopped at 0.4 goes from 0.4 back to 1 over fade_in_time.
				this.alpha_interp.Setup(this.alpha_interp.GetValue(), 1f, this.fade_in_time, INTERP.Linear, 0f);
				this.fade_state = FadeState.FADING_IN;
			}
			if (bFadeDone)
			{
				// FINISHED has no case in the switch, so once a permanent fade completes, no later
				// transitions happen.
				if (this.bTriggeredOnlyFade)
				{
					this.fade_state = FadeState.FINISHED;
				}
				else
				{
					this.fade_state = FadeState.INVISIBLE;
				}
			}
			break;
		case FadeState.FADING_IN:
			if (this.ShouldFadeOut())
			{
				this.alpha_interp.Setup(this.alpha_interp.GetValue(), 0f, this.fade_out_time, INTERP.Linear, 0f);
				this.fade_state = FadeState.FADING_OUT;
			}
			if (bFadeDone)
			{
				if (this.bTriggeredOnlyFade)
				{
					this.fade_state = FadeState.FINISHED;
				}
				else
				{
					this.fade_state = FadeState.VISIBLE;
				}
			}
			break;
		case FadeState.INVISIBLE:
			if (this.ShouldFadeIn())
			{
				if (this.IsOneTimeFadeStrategy())
				{
					this.bTriggeredOnlyFade = true;
				}
				this.alpha_interp.Setup(this.alpha_interp.GetValue(), 1f, this.fade_in_time, INTERP.Linear, 0f);
				this.fade_state = FadeState.FADING_IN;
			}
			break;
		case FadeState.VISIBLE:
			if (this.ShouldFadeOut())
			{
				if (this.IsOneTimeFadeStrategy())
				{
					this.bTriggeredOnlyFade = true;
				}
				this.alpha_interp.Setup(this.alpha_interp.GetValue(), 0f, this.fade_out_time, INTERP.Linear, 0f);
				this.fade_state = FadeState.FADING_OUT;
			}
			break;
		}
	}

	/// <summary>
	/// Fade-in strategies fade in while a Spider overlaps; FADE_OUT_WHEN_COLLIDING fades back in
	/// once the count is 0; FADE_OUT_WHEN_COLLIDING_PERMANENT never fades in.
	/// </summary>
	private bool ShouldFadeIn()
	{
		if (this.bTriggeredOnlyFade)
		{
			return false;
		}
		if (this.fade_strategy != FadeStrategy.FADE_IN_WHEN_COLLIDING)
		{
			if (this.fade_strategy != FadeStrategy.FADE_IN_WHEN_COLLIDING_PERMANENT)
			{
				if (this.fade_strategy != FadeStrategy.FADE_OUT_WHEN_COLLIDING)
				{
					if (this.fade_strategy != FadeStrategy.FADE_OUT_WHEN_COLLIDING_PERMANENT)
					{
						return false;
					}
					return false;
				}
				else
				{
					return this.collider_ref_count == 0;
				}
			}
		}
		return this.collider_ref_count > 0;
	}

	/// <summary>
	/// Mirrors ShouldFadeIn: fade-out strategies fade out while a Spider overlaps,
	/// FADE_IN_WHEN_COLLIDING fades out once the count is 0, and FADE_IN_WHEN_COLLIDING_PERMANENT
	/// never fades out.
	/// </summary>
	private bool ShouldFadeOut()
	{
		if (this.bTriggeredOnlyFade)
		{
			return false;
		}
		if (this.fade_strategy != FadeStrategy.FADE_IN_WHEN_COLLIDING)
		{
			if (this.fade_strategy != FadeStrategy.FADE_IN_WHEN_COLLIDING_PERMANENT)
			{
				if (this.fade_strategy != FadeStrategy.FADE_OUT_WHEN_COLLIDING)
				{
					if (this.fade_strategy != FadeStrategy.FADE_OUT_WHEN_COLLIDING_PERMANENT)
					{
						return false;
					}
					return this.collider_ref_count > 0;
				}
				else
				{
					return this.collider_ref_count > 0;
				}
			}
			else
			{
				return false;
			}
		}
		return this.collider_ref_count == 0;
	}

	private bool IsOneTimeFadeStrategy()
	{
		return this.fade_strategy == FadeStrategy.FADE_OUT_WHEN_COLLIDING_PERMANENT || this.fade_strategy == FadeStrategy.FADE_IN_WHEN_COLLIDING_PERMANENT;
	}

	private void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject != null && other.gameObject.tag == "Spider")
		{
			this.collider_ref_count++;
		}
	}

	private void OnTriggerExit2D(Collider2D other)
	{
		if (other.gameObject != null && other.gameObject.tag == "Spider")
		{
			this.collider_ref_count--;
		}
	}

	public enum FadeState
	{
		INVISIBLE,
		FADING_IN,
		VISIBLE,
		FADING_OUT,
		FINISHED
	}

	public enum FadeStrategy
	{
		FADE_OUT_WHEN_COLLIDING,
		FADE_IN_WHEN_COLLIDING,
		FADE_OUT_WHEN_COLLIDING_PERMANENT,
		FADE_IN_WHEN_COLLIDING_PERMANENT
	}
}
