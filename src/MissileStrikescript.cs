/*
 * Launches a pooled strike missile toward Targetobject with one large push, and ends its flight on
 * a hit or after ten seconds. Aiming runs shortly after enabling. A short forward raycast in
 * FixedUpdate, or a collision, disables the object and places a pooled explosion there, damaging
 * anything within 50 units. OnDisable clears velocity and the pending timeout so the missile can
 * be reused.
 */
using UnityEngine;
using ShadowFlareTrainer;

public class MissileStrikescript : MonoBehaviour {
    public Rigidbody Thisrigidbody;
    public int ApplydamagetoAI = 50;
    public GameObject Explostionobj;

    LayerMask _layer;
    public GameObject Targetobject;
    int randomrange;
    public GameObject Explosionobjectcreated;

    // Use this for initialization
    void OnEnable()
    {
        // Aiming runs 0.01 s after enabling, so it uses the position and Targetobject as they are
        // at that moment.
        Invoke("CheckNow", 0.01f);
    }

    void CheckNow()
    {
        Invoke("Checkfordisable", 10.00f);

        // Create Center Target
        Vector3 Targetpos = Targetobject.transform.position;
        // The int overload returns 1 to 99, so values 1–49 (49 of 99) scatter the aim by -100 to
        // 99 units on x and z.
        randomrange = Random.Range(1, 100);
        if (randomrange < 50)
        {
            Targetpos.x += Random.Range(-100, 100);
            Targetpos.z += Random.Range(-100, 100);
        }
        Vector3 relativePos = Targetpos - transform.position;
        relativePos.Normalize();
        transform.rotation = Quaternion.LookRotation(relativePos, Vector3.up);

        // A single force of mass × 20000 is applied in the default force mode, and no further
        // thrust follows.
        Thisrigidbody.AddForce(transform.forward * Thisrigidbody.mass * 20000.0f);
    }

    void OnDisable()
    {
        // Clears motion and the pending timeout so a pooled missile starts at rest when reused.
        CancelInvoke("Checkfordisable");
        Thisrigidbody.angularVelocity = Thisrigidbody.velocity = Vector3.zero;
    }


    void Start()
    {
        _layer = 0x100;
        _layer = ~_layer;
    }

    RaycastHit hit;
    void FixedUpdate()
    {
        // The ray checks 5 units ahead each physics step, so an impact can be caught just before
        // contact.
        if (Physics.Raycast(transform.position, transform.forward, out hit, 5f, _layer))
        {
            {
                this.gameObject.SetActive(false);
                Explosionobjectcreated = Poolmanager.Obj.GetPoolobject(18);
                // Damage is applied only when the pool returns an explosion object.
                if (Explosionobjectcreated != null)
                {
                    Explosionobjectcreated.transform.position = transform.position;
                    Applydamage(ApplydamagetoAI);
                }
            }
        }
    }

    void OnCollisionEnter(Collision col)
	{
        if (col.transform != null)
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

	void Checkfordisable()
	{
		this.gameObject.SetActive(false);
	}

    //Function To Apply damage to ai
    public void Applydamage(int damagevalue)
    {
        Collider[] hitColliders;
        hitColliders = Physics.OverlapSphere(transform.position, 50f);
        foreach (var hitCollider in hitColliders)
        {
            // Each collider in the sphere sends CheckDamage up its parents, so an object with
            // several colliders can receive it once per collider.
            hitCollider.SendMessageUpwards("CheckDamage", damagevalue, SendMessageOptions.DontRequireReceiver);
        }
    }
}
