/*
 * Flies a helicopter around its spawn point. LateUpdate moves it toward Targetpos at 10 units per
 * second. Within 5 units of that point it picks a new one: a random point within 200 of spawn
 * while the player is out of range, or a random offset from the current target once the coroutine
 * has seen the player within 1500 units. The body turns toward the target point, or toward the
 * player once in range. Stopcoroutinenow, sent up by AIdamage on death, stops the loop, enables
 * the animator and fire, and hands the body to physics. Animators switch off six seconds later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AIchopper : MonoBehaviour {
	
	public GameObject Chopperobj;
	public bool Targetidentified;
	float Distance;
	public bool Enemywithintherange;
	public bool Dontchecknow;
	public GameObject Playerobj;
	public Vector3 Targetpos;
	public Vector3 Initialpos;
	public Animator _Thisanim;
	public Animator[] Winganim;
	public GameObject fireobj;
	Vector3 dir;
	public int value;
	
	void Start () {
		if(Aircraftcontroller.Obj){
			Playerobj=Aircraftcontroller.Obj.gameObject;
		}
		Initialpos=transform.position;
		Targetpos=Initialpos;
		// Integer Random.Range excludes its upper bound, so each offset lies in -100..99.
		Targetpos.x=Initialpos.x+Random.Range(-100,100);
		Targetpos.z=Initialpos.z+Random.Range(-100,100);
		_Thisanim.enabled=false;
		StartCoroutine(CheckAttack());
		fireobj.SetActive(false);
		if(GetComponent<AudioSource>()){
			GetComponent<AudioSource>().Play();
		}
	}

	
	void LateUpdate () {
		if(Dontchecknow){
			return;
		}
		// CheckAttack only ever sets Enemywithintherange to true. Once the player has come within
		// 1500 units, every later pick uses GetPlayerPos.
		if(Vector3.Distance(transform.position,Targetpos)<5f){
			if(Enemywithintherange){
				GetPlayerPos();
			}else{
				Movetootherposition();
			}
		}
		transform.position=Vector3.MoveTowards(transform.position,Targetpos,10f*Time.deltaTime);
		if(!Enemywithintherange){
			dir = Targetpos - transform.position;
		}else{
			dir = Playerobj.transform.position - transform.position;
		}
		dir.Normalize ();
		// The turn rate of 1 * deltaTime is much slower than the turret's 25.
		Chopperobj.transform.rotation = Quaternion.Lerp (Chopperobj.transform.rotation,
		                                           Quaternion.LookRotation(dir, Vector3.up), 1f*Time.deltaTime);
	}
	Vector3 Movetootherposition(){
		Targetpos.x=Initialpos.x+Random.Range(-200,200);
		Targetpos.z=Initialpos.z+Random.Range(-200,200);
		// The height changes by -10..9 from the previous target, not from spawn, so it accumulates
		// over successive picks.
		Targetpos.y+=Random.Range(-10,10);
		// value is 1 when the new point lies at a lower x than the chopper, otherwise -1.
		if(transform.position.x>Targetpos.x){
			value=1;
		}else{
			value=-1;
		}
		return Targetpos;
	}
	Vector3 GetPlayerPos(){
		// These offsets add to the current target rather than to spawn, so repeated picks can
		// drift without bound.
		Targetpos.x+=Random.Range(-200,200);
		Targetpos.z+=Random.Range(-200,200);
		return Targetpos;
	}
	IEnumerator  CheckAttack(){
		Distance=Vector3.Distance(transform.position,Playerobj.transform.position);
		if(Distance<1500f){
			Enemywithintherange=true;
		}
		yield return new WaitForSeconds(1f);
		StartCoroutine(CheckAttack());
	}
	public void Stopcoroutinenow(){
		StopAllCoroutines();
		Dontchecknow=true;
		_Thisanim.enabled=true;
		if(GetComponent<Rigidbody>()){
			// Forces on a kinematic body are ignored, and AIdamage frees it only after this.
			GetComponent<Rigidbody>().isKinematic=false;
			GetComponent<Rigidbody>().AddForce(Vector3.down*100f);
		}
		// Disableanim turns off the body and wing animators six seconds later.
		Invoke("Disableanim",6f);
		fireobj.SetActive(true);
		if(GetComponent<AudioSource>()){
			GetComponent<AudioSource>().Stop();
		}
	}
	void Disableanim(){
		_Thisanim.enabled=false;
		for(int i=0;i<Winganim.Length;i++){
			if(Winganim[i]){
				Winganim[i].enabled=false;
			}
		}
	}
}
