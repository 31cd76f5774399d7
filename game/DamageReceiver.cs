using UnityEngine;

/// <summary>
/// Squad soldier: dies and scores as an officer does, but a soldier that fled has already been
/// counted toward its wave (SeekerLoopingClone calls UpKillAmount), so its death only scores.
/// </summary>
public class DamageReceiver : OfficerDamageReceiver
{
	protected override void Score ()
	{
		SpawnPoint spawnPoint = GameObject.Find("SpawnPoint").GetComponent<SpawnPoint>();
		// 5 is SeekerLoopingClone's RUNAWAY state.
		if(object.Equals(((SeekerLoopingClone)GetComponent(typeof(SeekerLoopingClone))).GetState(), 5))
			spawnPoint.JustScore(killScore);
		else
			spawnPoint.IncreaseScore(killScore);
	}
}
