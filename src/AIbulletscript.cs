/*
 * Controls a pooled enemy projectile. Every physics step pushes it forward with a force scaled by
 * its mass. It deactivates back into the pool after 5 seconds, or when it hits anything not tagged
 * Border. On a hit it spawns a pooled explosion and deals 0.2 damage to a player aircraft.
 */
using UnityEngine;

public class AIbulletscript : MonoBehaviour {

	public Rigidbody Thisrigidbody;
	LayerMask _layer;
	public GameObject Explostionobj;
	public GameObject Explosionobjectcreated;
	RaycastHit hit;
	public int ApplydamagetoAI=10;

	void OnEnable(){
		// A pending timer from the object's previous use is cancelled before a new 5-second one
		// starts.
		CancelInvoke("Checkfordisable");
		Invoke("Checkfordisable",5f);
	}
	void OnDisable(){
		Thisrigidbody.angularVelocity=Vector3.zero;
		Thisrigidbody.velocity=Vector3.zero;
	}
	void FixedUpdate(){
		Thisrigidbody.AddForce(transform.forward*Thisrigidbody.mass*1000f);
	}

	void OnCollisionEnter(Collision col){
		if(col.transform!=null){
			if(col.transform.tag!="Border"){
				gameObject.SetActive(false);
				Explosionobjectcreated=Poolmanager.Obj.GetPoolobject(19);
				if(Explosionobjectcreated!=null){
					Explosionobjectcreated.transform.position=transform.position;
					// Damage is applied only when an explosion object was obtained from the pool.
					if(col.transform.GetComponent<Aircraftcontroller>()){
						col.transform.GetComponent<Aircraftcontroller>().CheckDamage(0.2f);
					}
				}
			}
		}
	}
	void Checkfordisable(){
		gameObject.SetActive(false);
	}
}
