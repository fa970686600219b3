/*
 * Drives a pooled enemy missile that flies a fixed distance each physics step and disables itself
 * 8 seconds after activation. On contact with anything not tagged Border it deactivates, places a
 * pooled explosion at its position and damages any Aircraftcontroller it struck.
 */
using UnityEngine;


public class AImissilescript : MonoBehaviour {

	public Rigidbody Thisrigidbody;
	public GameObject Explostionobj;
	public int Applydamagevalue=10;
	public AudioSource Thissource;
	LayerMask _layer;
	public int Randomnum;
	public GameObject Explosionobjectcreated;
	RaycastHit hit;

	
	void OnEnable()
	{
		// Clearing the pending disable first stops a reused missile from keeping the timer from
		// its previous flight.
		CancelInvoke ("Disableitnow");
		Invoke ("Disableitnow", 8);
		// The range is 0 to 99, so only rolls of 71 to 99 (29 of 100) make this flight home in on
		// the player aircraft.
		Randomnum = Random.Range (0, 100);
	}

	void Disableitnow()
	{
		gameObject.SetActive (false);
	}

	void CheckNow()
	{
	}

	void OnDisable()
	{
		Thisrigidbody.angularVelocity = Thisrigidbody.velocity = Vector3.zero;
	}
	void Start () {
		
	}
	

	void FixedUpdate () {
		transform.position += transform.forward * 7;

		if (Randomnum > 70) {
			transform.LookAt (Aircraftcontroller.Obj.transform);
		}
	}
	

	void OnCollisionEnter(Collision col)
	{
		if (col.transform!= null && col.transform.tag !="Border")
		{
			
			gameObject.SetActive (false);
			
			Explosionobjectcreated = Poolmanager.Obj.GetPoolobject (20);
			
			if (Explosionobjectcreated != null) {
				Explosionobjectcreated.transform.position = transform.position;
			}
			if (col.transform.GetComponent<Aircraftcontroller> ()) {
				col.transform.GetComponent<Aircraftcontroller> ().CheckDamage (5);
			}

		}
	}

	void Checkfordisable()
	{
		gameObject.SetActive (false);
	}
}
