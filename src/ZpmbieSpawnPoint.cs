/*
 * Spawns a random obj prefab here at start, then every Delay seconds while fewer than six
 * Enemy-tagged objects exist, cycling through prefabs and spawn_point positions in turn.
 */
using UnityEngine;


public class ZpmbieSpawnPoint : MonoBehaviour {

public GameObject[] obj;
public float Delay;
private float timer;
public int rand;
private int spawnIndex;
public GameObject[] spawn_point;


void Start () {
	rand = Random.Range(0, obj.Length);
	timer = Delay;
	 Instantiate(obj[rand], gameObject.transform.position, obj[rand].transform.rotation);

}

void Update () {
var zombie = GameObject.FindGameObjectsWithTag("Enemy");
if(timer <= 0)
{
// At six or more enemies the timer stays expired, so spawning resumes as soon as the count drops.
if(zombie.Length < 6){
	timer = Delay;
	
	if(rand <= 12)
	Instantiate(obj[rand], spawn_point[spawnIndex].transform.position, obj[rand].transform.rotation);
	
	if(rand < obj.Length-1) rand += 1; else rand = 0;
	if(spawnIndex < spawn_point.Length-1) spawnIndex += 1; else spawnIndex = 0;
}
}
else
timer -= Time.deltaTime;
}
}
