/*
 * Represents one virus that can be exploded and restored. A static counter tracks live instances,
 * and a flag keeps each explosion from notifying the level more than once until Restore clears it.
 */
using UnityEngine;

public class Virus : MonoBehaviour
{
	public static int totalVirusCount = 0;
	public bool hasBeenDestroyed = false;
	
	private SkinnedMeshRenderer virusRenderer;
	protected ParticleSystem particlesEmitter;

	protected virtual void Awake() {
		// OnDestroy decrements this, so it counts instances that have woken and not yet been
		// destroyed.
		totalVirusCount++;

		virusRenderer = GetComponentInChildren<SkinnedMeshRenderer>();
		particlesEmitter = GetComponentInChildren<ParticleSystem>();
	}

	public virtual void Explode() {
		if (hasBeenDestroyed)
			return;

		hasBeenDestroyed = true;

		GameManager.level.VirusDestoyed();
		virusRenderer.enabled = false;
		particlesEmitter.Emit(15);

		if (GooglePlayGamesManager.instance != null)
			GooglePlayGamesManager.instance.VirusDestroyed();
	}

	protected virtual void OnDestroy() {
		totalVirusCount--;
	}

	public virtual void Restore() {
		particlesEmitter.Clear();
		virusRenderer.enabled = true;

		hasBeenDestroyed = false;
	}
}
