/*
 * Runs a turret-style enemy that shoots at the player's aircraft. A coroutine that restarts itself
 * checks, every Attacktimer seconds, whether the aircraft's AI target object is within 1500 units;
 * if it is, the coroutine takes a pooled projectile and places it at the fire point. Between
 * checks, LateUpdate turns the object toward the player whenever the last check found it in range.
 * Start sets a sibling AIdamage to AItype.None, so that object is left out of the level's target
 * and destroyed counts. Stopcoroutinenow halts both firing and turning.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AIattackscript : MonoBehaviour {
	
	/// <summary>
	/// Start randomises this wait between checks. The first bullet shot lowers it to 0.1, so a
	/// bullet turret fires every 0.1 seconds after that shot.
	/// </summary>
	public float Attacktimer=3f;
	public enum Weaponobjettype
	{
		Bullet,
		Missile
	}
	public GameObject Muzzeleffect;
	public Weaponobjettype _Currentweapontype;
	public GameObject Objecttoinstantiate;
	public GameObject Firepos;
	public float Distance;
	public bool Enemywithintherange;
	public GameObject Playerobj;
	RaycastHit hit;
	public GameObject Bulletcreated;
	public bool Dontchecknow;
	public AIdamage _Thisdamageref;
	
	public void Firenow(){
		if(Dontchecknow){
			return;
		}
		if(_Currentweapontype==Weaponobjettype.Bullet){
			// Pool index 11 is used for bullets and 10 for missiles. A null result is tolerated
			// below.
			Bulletcreated=Poolmanager.Obj.GetPoolobject(11);
			Attacktimer=0.1f;
		}
		if(_Currentweapontype==Weaponobjettype.Missile){
			Bulletcreated=Poolmanager.Obj.GetPoolobject(10);
		}
		if(Bulletcreated!=null){
			Bulletcreated.transform.position=Firepos.transform.position;
			Bulletcreated.transform.rotation=Firepos.transform.rotation;
		}
	}
	void Start () {
		if(Aircraftcontroller.Obj){
			Playerobj=Aircraftcontroller.Obj.AItargetobj.gameObject;
		}
		// For example, an inspector value of 3 becomes a float between 3 and 3.5, so turrets
		// placed together do not fire in step.
		Attacktimer=Random.Range(Attacktimer,Attacktimer+0.5f);
		StartCoroutine(Attack());
		if(GetComponent<AIdamage>()){
			_Thisdamageref=GetComponent<AIdamage>();
			_Thisdamageref._CurrentAItype=AIdamage.AItype.None;
		}
	}
	void LateUpdate(){
		if(Dontchecknow){
			return;
		}
		if(!Enemywithintherange){
			return;
		}
		Vector3 dir = Playerobj.transform.position - transform.position;
		dir.Normalize ();
		// The blend factor is 25 * deltaTime, about 0.42 per frame at 60 fps, so the turn is close
		// to instant.
		this.transform.rotation = Quaternion.Lerp (this.transform.rotation,
		                                      Quaternion.LookRotation (dir, Vector3.up), 25f * Time.deltaTime);
	}

	/// <summary>
	/// The coroutine checks first, then waits, then starts a fresh copy of itself. The chain ends
	/// only through StopAllCoroutines.
	/// </summary>
	IEnumerator  Attack(){
		CheckAttack();
		yield return new WaitForSeconds(Attacktimer);
		StartCoroutine(Attack());
	}
	void CheckAttack(){
		// Before the game starts nothing is measured, and Enemywithintherange keeps its last
		// value.
		if(!UIcontrol.IsGameStarted){
			return;
		}
		Distance=Vector3.Distance(transform.position,Playerobj.transform.position);
		if(Distance<1500f){
			Enemywithintherange=true;
			Firenow();
		}else{
			Enemywithintherange=false;
		}
	}
	bool InLOS(Transform seeker, Transform target) {
		if (Vector3.Angle (seeker.transform.forward, target.transform.position - seeker.transform.position) < 180f) {
			Physics.Linecast (seeker.position, target.position, out hit);
			if (hit.collider.gameObject == target.gameObject) { 
				return true;
			} else {
				return false;
			}
		} else {
			return false;
		}
	}
	public void Stopcoroutinenow(){
		StopAllCoroutines();
		// AIdamage also sets this flag directly on attached turrets. It blocks both Firenow and
		// LateUpdate.
		Dontchecknow=true;
	}
	void OnTriggerEnter(Collider col){
	}
}
