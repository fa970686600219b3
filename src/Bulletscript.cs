/*
 * Runs a pooled player bullet. On activation it clears its motion, plays the selected bullet sound
 * and, a moment later, aims at the aircraft's snap target with up to 2 degrees of random yaw, or
 * none while the snap trigger is active. Each physics step it advances and raycasts ahead. A hit
 * on anything not tagged Border, or a collision, swaps the bullet for a pooled explosion and sends
 * CheckDamage to everything within 20 units.
 */
using UnityEngine;

public class Bulletscript : MonoBehaviour {
	public Rigidbody Thisrigidbody;
	public GameObject Explostionobj;
	LayerMask _layer;
	public GameObject Explosionobjectcreated;
	public float Randomvalue;
	Checksnaping _Checksnappingref;
	public Renderer Bulletrender;
	public Material[]Allbulletmaterials;
	public AudioSource _Thisaudiosource;
	public AudioClip[]Bulletclips;
	RaycastHit hit;
	public int ApplydamagetoAI = 10;

	void OnEnable()
	{
		Thisrigidbody.angularVelocity = Thisrigidbody.velocity = Vector3.zero;
		Invoke ("CheckNow", .001f);
		// Start has not run yet on a pooled bullet's first activation.
		_Thisaudiosource.clip = Bulletclips [UIcontrol.Bulletindexvalue];
		_Thisaudiosource.Play ();
	}

	void CheckNow()
	{
			// Restarting the 5-second lifetime on each activation keeps a recycled bullet from
			// being disabled by its earlier timer.
			CancelInvoke ("Checkfordisable");
		Invoke ("Checkfordisable", 5);
			Vector3 _targetdirection = Aircraftcontroller.Obj.SnapTarget.transform.position - transform.position;
			_targetdirection.Normalize();
			
			transform.rotation = Quaternion.LookRotation(_targetdirection, Vector3.up);
			Vector3 randomrot = transform.eulerAngles;
			Randomvalue = Random.Range (-2f, 2f);
		if (_Checksnappingref.Istriggered) {
			Randomvalue = 0;
		}
		randomrot.y += Randomvalue;
			transform.eulerAngles = randomrot;
	}


	void OnDisable()
	{
		Thisrigidbody.angularVelocity = Thisrigidbody.velocity = Vector3.zero;
	}
	void Start () {
		// The look-ahead ray ignores layers 8 and 13.
		_layer = (1 << 8) | (1 << 13);
		_layer=~_layer;
		if (Checksnaping.Obj) {
			_Checksnappingref = Checksnaping.Obj;
		}
		ApplydamagetoAI = UIcontrol.Assignbulletdamagevalue;
		 
		if (Bulletrender) {
			Bulletrender.material = Allbulletmaterials [UIcontrol.Bulletindexvalue];
		}
		_Thisaudiosource.clip = Bulletclips [UIcontrol.Bulletindexvalue];
	}
	

	void FixedUpdate () {
		// 10 units per step with a 10-unit look-ahead ray, so no collider is crossed between
		// checks.
		transform.position += transform.forward * 10;


		if (Physics.Raycast (transform.position, transform.forward, out hit, 10, _layer)) {
			// A Border hit neither stops nor disables the bullet, which moves on in the next step.
			if (hit.transform.tag =="Border")
			{
				
				return;
			}
			gameObject.SetActive (false);

			Explosionobjectcreated = Poolmanager.Obj.GetPoolobject (15);

			if (Explosionobjectcreated != null) {
				Explosionobjectcreated.transform.position = transform.position;
				// Damage is applied only when the pool supplied an explosion object.
				Applydamage (ApplydamagetoAI);
			}
		}
	}

	void OnCollisionEnter(Collision col)
	{
		if (col.transform!= null && col.transform.tag !="Border")
		{
			
			gameObject.SetActive (false);
			Explosionobjectcreated = Poolmanager.Obj.GetPoolobject (15);
			if (Explosionobjectcreated != null) {
				Explosionobjectcreated.transform.position = transform.position;
				Applydamage (ApplydamagetoAI);
			}

		}
	}

	void Checkfordisable()
	{
		gameObject.SetActive (false);
	}

	public void Applydamage(int damagevalue)
	{
		Collider[] hitColliders = Physics.OverlapSphere(transform.position, 20);
		
		foreach (Collider hitCollider in hitColliders) { 
			// SendMessageUpwards reaches CheckDamage on the collider's object or any of its
			// parents. A target with several colliders in range receives the damage once per
			// collider.
			hitCollider.SendMessageUpwards ("CheckDamage", damagevalue,SendMessageOptions.DontRequireReceiver);
			
		}
	
	}
}
