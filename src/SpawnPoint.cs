/*
 * On an Escape press, clones obj at this spawner's position and rotation and launches it forward.
 */
using UnityEngine;


public class SpawnPoint : MonoBehaviour {

public GameObject obj;

void Start () {

}

void OnDrawGizmosSelected () {

}

void Update () {
if(Input.GetKeyDown(KeyCode.Escape)){
					GameObject newbullet = (GameObject)Instantiate(obj, transform.position, transform.rotation);
					// The clone's forward matches this spawner's rotation.
					newbullet.rigidbody.AddForce(newbullet.transform.forward * 3000);
}
}
}
