/*
 * Steers a pooled missile toward the aircraft's SnapTarget and pushes it forward every physics
 * step until it hits something or ten seconds pass. Start shows only the model chosen by
 * UIcontrol.Missileindex and takes the missile's damage from UIcontrol. On impact the missile
 * disables itself, fetches an explosion from the pool and damages colliders within Damageradius.
 * Objects tagged Border are ignored by both the raycast and the collision check.
 */
using UnityEngine;
using ShadowFlareTrainer;

public class Missilescript : MonoBehaviour {
    public Rigidbody Thisrigidbody;
    public int ApplydamagetoAI = 50;
    public int Damageradius = 50;
    public GameObject Explostionobj;
    LayerMask _layer;
	public GameObject[] Missiletype;
	public GameObject Explosionobjectcreated;

    // Use this for initialization
    void OnEnable()
    {
        Invoke("CheckNow", 0.01f);
    }

    void CheckNow()
    {
        Invoke("Checkfordisable", 10.00f);

		// The direction is set once, 0.01 s after enabling; thrust then follows transform.forward,
		// so the missile does not turn toward a target that moves later.
		Vector3 relativePos = Aircraftcontroller.Obj.SnapTarget.transform.position - transform.position;
		relativePos.Normalize();
		transform.rotation = Quaternion.LookRotation(relativePos, Vector3.up);
    }

    void OnDisable()
    {
        // A pooled missile may fly again before this flight's timeout is due.
        CancelInvoke("Checkfordisable");
        Thisrigidbody.angularVelocity = Thisrigidbody.velocity = Vector3.zero;
    }


    void Start()
    {
        _layer = 0x2000 | 0x100;
        // Inverting leaves every layer except the two whose bits are set here.
        _layer = ~_layer;
		for (int index = 0; index < Missiletype.Length; index++) {			
			Missiletype [index].SetActive (false);
		}

        // This runs only in Start, so a pooled missile keeps the model and damage chosen on its
        // first activation.
        Missiletype[UIcontrol.Missileindex].SetActive(true);
		ApplydamagetoAI = UIcontrol.Assignmissiledamagevalue;
    }
    RaycastHit hit;
    void FixedUpdate()
    {
		// Thrust of mass × 1000 every step keeps the missile accelerating until it is disabled.
		Thisrigidbody.AddForce(transform.forward * Thisrigidbody.mass * 1000f);
        if (Physics.Raycast(transform.position, transform.forward,out hit, 5.0f, _layer))
        {
            if (hit.transform.tag == ("Border"))
            {
                // A Border hit returns before disabling, so the missile keeps flying.
                return;
            }
            this.gameObject.SetActive(false);
            Explosionobjectcreated = Poolmanager.Obj.GetPoolobject(18);
            if (Explosionobjectcreated != null)
            {
                Explosionobjectcreated.transform.position = transform.position;
                Applydamage(ApplydamagetoAI);
            }
        }
    }

    void OnCollisionEnter(Collision col)
	{
        if (col.transform != null && col.transform.tag != "Border")
        {
            this.gameObject.SetActive(false);
            Explosionobjectcreated = Poolmanager.Obj.GetPoolobject(18);
            if (Explosionobjectcreated != null)
            {
                Explosionobjectcreated.transform.position = transform.position;
                Applydamage(ApplydamagetoAI);
            }
        }
	}

	/// <summary>
	/// The timeout set in CheckNow ends a missile that never hits anything.
	/// </summary>
	void Checkfordisable()
	{
		this.gameObject.SetActive(false);
	}

    //Function To Apply damage to ai
    public void Applydamage(int damagevalue)
    {
        Collider[] hitColliders;
        hitColliders = Physics.OverlapSphere(transform.position, Damageradius);
        foreach (var hitCollider in hitColliders)
        {
            hitCollider.SendMessageUpwards("CheckDamage", damagevalue, SendMessageOptions.DontRequireReceiver);
        }
    }
}
