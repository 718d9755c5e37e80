/*
 * Adds frame time from each enable and, once the total passes time_before_deactivation,
 * deactivates the target one time only, until ResetTimer or a re-enable clears the finished flag.
 */
using UnityEngine;

public class DeactivateOnTimer : MonoBehaviour
{
	public float time_before_deactivation;

	private float _timer;

	public GameObject deactivate_game_object;

	private bool bFinished;

	private void OnEnable()
	{
		this.ResetTimer();
	}

	public void ResetTimer()
	{
		this.bFinished = false;
		this._timer = 0f;
	}

	private void Update()
	{
		if (this.bFinished)
		{
			return;
		}
		this._timer += Time.deltaTime;
		if (this._timer > this.time_before_deactivation)
		{
			this.DeactivateTarget();
		}
	}

	private void DeactivateTarget()
	{
		if (this.deactivate_game_object != null)
		{
			this.deactivate_game_object.SetActive(false);
		}
		this.bFinished = true;
	}
}
