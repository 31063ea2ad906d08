/*
 * Silences every child particle system on Awake, then one frame later re-enables emission and
 * restarts each one.
 */
using UnityEngine;
using System.Collections;

public class CFX_ShurikenThreadFix : MonoBehaviour {
	ParticleSystem[] systems;

	void Awake() {
		systems = GetComponentsInChildren<ParticleSystem>();
		foreach (var s in systems)
			s.enableEmission = false;
		StartCoroutine("WaitFrame");
	}
	
	IEnumerator WaitFrame() {
		yield return null;
		foreach (var ps in systems) {
			ps.enableEmission = true;
			ps.Play(true);
		}
	}
}
