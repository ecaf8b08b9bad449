/*
 * Replaces the normal virus on the boss cell. It counts as eight viruses in the shared total and
 * only breaks apart after eight hits between restores. FinalLevelManager reads `hitCount` to tell
 * the player how close they are.
 */
using UnityEngine;

public class FinalVirus : Virus {
	public static FinalVirus instance;
	public int hitCount;
	protected ParticleSystem[] particlesEmitterExtended;
	public GameObject brain;
	public GameObject tentacles;

	protected override void Awake(){
		instance = this;
		// Adds eight to the shared count, matching the eight directions the boss must be hit from;
		// OnDestroy takes the same eight away.
		totalVirusCount ++;
		totalVirusCount ++;
		totalVirusCount ++;
		totalVirusCount ++;
		totalVirusCount ++;
		totalVirusCount ++;
		totalVirusCount ++;
		totalVirusCount ++;
		particlesEmitterExtended = GetComponentsInChildren<ParticleSystem>();
	}
	protected override void OnDestroy(){
		totalVirusCount--;
		totalVirusCount--;
		totalVirusCount--;
		totalVirusCount--;
		totalVirusCount--;
		totalVirusCount--;
		totalVirusCount--;
		totalVirusCount--;
	}
	
	public  override void Explode(){
		hasBeenDestroyed = true;

		// Every hit reports one destroyed virus to the level, so each of the eight counted units
		// is cleared by a separate hit.
		GameManager.level.VirusDestoyed();
		hitCount++;
		
		if(hitCount >= 8){
			foreach(ParticleSystem ps in particlesEmitterExtended){
				ps.Emit(50);
			}
			brain.GetComponent<Renderer>().enabled = false;
			brain.GetComponent<VertexColorDisplace>().enabled = false;
			tentacles.GetComponent<VertexColorDisplace>().enabled = false;
		}
	}

	public override void Restore(){
		// Restarting the level resets the hit tally and clears the burst particles.
		hitCount = 0;
		foreach(ParticleSystem ps in particlesEmitterExtended){
			ps.Clear();
		}
		hasBeenDestroyed = false;
	}
}
