/*
 * Moves an AI unit on the NavMesh. A Dynamic unit gets its speed and a random destination within
 * 200 units at start. A self-restarting coroutine then checks every AIcheckrate seconds and picks
 * a new destination once the unit is within 1 unit of the current one. A Static unit only records
 * the player object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class Agentmovescript : MonoBehaviour {
	// ai movement
	public float SpeedofAgent = 10;
	public AItype _CurrentAItype;
	public enum AItype
	{
		Static,
		Dynamic
	}
	public float AIcheckrate = 0.1f;
	public NavMeshAgent _Agent;
	public GameObject Healthbar;
	public GameObject Playerobj;
	public bool Enemywithintherange;
	public float Distance;
	public GameObject Weaponobj;
	
	// Use this for initialization
	void Start () {
		if (_CurrentAItype == AItype.Dynamic) {
			_Agent.speed = SpeedofAgent;
			_Agent.SetDestination (RandomNavmeshLocation (200));
			StartCoroutine (LateUpdateMe ());
		}
		Playerobj = Aircraftcontroller.Obj.gameObject;
	}
	IEnumerator LateUpdateMe()
	{
		LateUpdateContent ();
		yield return new WaitForSeconds (AIcheckrate);
		// Each pass starts a fresh coroutine, so the chain runs until Stopcoroutinenow stops all
		// coroutines or the object is disabled.
		StartCoroutine (LateUpdateMe ());
	}
	void LateUpdateContent()
	{
		if (_CurrentAItype == AItype.Dynamic && _Agent) {
			if (_Agent &&_Agent.enabled) {
				if (_Agent.remainingDistance < 1) {
					_Agent.SetDestination (RandomNavmeshLocation (200));
				}
			}
		}
	}
	public Vector3 RandomNavmeshLocation (float radius) {
		Vector3 randomDirection = Random.insideUnitSphere * radius;
		randomDirection += transform.position;
		NavMeshHit hit;
		Vector3 finalPosition = Vector3.zero;
		// Area mask 1 limits sampling to the first NavMesh area, and if no point lies within
		// radius of the random spot, the world origin is returned as the destination.
		if (NavMesh.SamplePosition(randomDirection, out hit, radius, 1)) {
			finalPosition = hit.position; 
		}
		return finalPosition;
	}
	public void Stopcoroutinenow()
	{
		StopAllCoroutines ();
		Destroy (_Agent);
	}
}
