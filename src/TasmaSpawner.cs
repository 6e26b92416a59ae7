/*
 * Spawns belt content on two countdowns, both scaled by the belt speed and stopped once the game
 * is over. The first platform comes after 3 seconds and then one every 8. Each one follows
 * clearing registered cans near SpawnPoints1 and places a random can setup there. The single-can
 * countdown starts at 4 and then draws from MinSpawnDelay–MaxSpawnDelay, placing one can at
 * SpawnPoints2.
 */
using UnityEngine;

public class TasmaSpawner : MonoBehaviour {

	public GameObject Platform;
	public GameObject[] CanSetupsPrefab;

	public GameObject NormalCanPrefab;
	public GameObject[] RandomCanPrefabs;


	public float PrawdopodobienstwoBonusa;
	public float MinSpawnDelay;
	public float MaxSpawnDelay;
	float timer;
	float timer2;


	public SpawnPoint SpawnPoints1;
	public SpawnPoint SpawnPoints2;
	
	
	void Start () {
	
		timer=Random.Range(MinSpawnDelay,MaxSpawnDelay);
		timer=4;
		timer2=3;
	}
	
	void OnDrawGizmos() {
		Gizmos.DrawWireSphere(SpawnPoints1.transform.position+Vector3.up*2,3f);	
	}
	// Update is called once per frame
	
	void Update () {
		
			if (GameStatusTA.instance.game_over) return;

		  timer-=Time.deltaTime*GameStatusTA.instance.tasmy_speed;
		 timer2-=Time.deltaTime*GameStatusTA.instance.tasmy_speed;

		  if (timer2<0) {

			GameObject setup=null;
			GameObject plat=null;

			// Only objects with a Puszka component are unregistered and destroyed, using the same
			// sphere the gizmo draws.
			Collider[] found_colliders=Physics.OverlapSphere(SpawnPoints1.transform.position+Vector3.up*2,3f);
			foreach (Collider col in found_colliders) {
					Puszka puszka=col.gameObject.GetComponent<Puszka>();
					if (puszka) GameStatusTA.instance.UnregisterPuszka(puszka.gameObject);
			}

				timer2=8;

			plat=(GameObject)Instantiate(Platform,SpawnPoints1.transform.position,Quaternion.identity);
			setup=(GameObject)Instantiate(CanSetupsPrefab[Random.Range(0,CanSetupsPrefab.Length)],SpawnPoints1.transform.position,Quaternion.identity);

			// Parenting carries the setup along with the platform.
			setup.transform.parent=plat.transform;

		}


		if (timer<0) {
			timer=Random.Range (MinSpawnDelay,MaxSpawnDelay);
			// A busy SpawnPoints1 skips this can, and a timer of 0 retries on the next frame with
			// positive belt speed.
			if (SpawnPoints1.busy) {
				timer=0;
				return;
			}

				Quaternion q=Quaternion.AngleAxis(90,Vector3.up);

				// PrawdopodobienstwoBonusa is a percentage, so 25 gives a one-in-four bonus can.
				if (Random.value<=PrawdopodobienstwoBonusa/100) {
				// The integer Random.Range excludes the maximum, so every bonus prefab can be chosen.
				Instantiate(RandomCanPrefabs[Random.Range(0,RandomCanPrefabs.Length)],SpawnPoints2.transform.position,q);
				} else
				Instantiate(NormalCanPrefab,SpawnPoints2.transform.position,q);

			}
		
	}
}
