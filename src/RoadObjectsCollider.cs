/*
 * Defines a MonoBehaviour whose Awake callback has an empty body.
 */
using UnityEngine;

public class RoadObjectsCollider : MonoBehaviour {
	void Awake(){
	}
}
