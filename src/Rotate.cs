/*
 * Spins the object one degree about Y each frame, so speed depends on frame rate.
 */
using UnityEngine;


public class Rotate : MonoBehaviour {

void Start () {

}

void Update () {
transform.Rotate(0, 1, 0);
}
}
