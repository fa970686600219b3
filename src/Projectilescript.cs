/*
 * Flies a pooled projectile along a precomputed arc toward the aircraft controller's snap target,
 * then hands it over to physics. OnEnable schedules CheckNow, which builds Path and sets Movenow,
 * and LateUpdate steps through Path until the last point, where it turns gravity on and applies a
 * forward impulse. A collision with anything not tagged Border deactivates the object, places
 * pooled explosion 16 at its position and sends damage to nearby colliders. OnDisable resets the
 * flight state for reuse, and a 10 second timer deactivates the object if nothing is hit.
 */
using UnityEngine;
using System;
using System.IO;


public class Projectilescript : MonoBehaviour {
	public Rigidbody myRigidBody;
	public Vector3 target;
	public GameObject Targetobj;
	public GameObject Explostionobj;
	private Vector3 testVector;
	public GameObject Explosionobjectcreated;
	public GameObject one;
	public GameObject two;
	public int pointcount;
	public Vector3[] Path;
	public Vector3 Targetpos;
	public bool Movenow;
	public bool Forwardforcenow;
	public float distance;
	/// <summary>
	/// Cached in Start; CheckNow reads Istriggered from it to drop the random miss offset.
	/// </summary>
	private Checksnaping _Checksnapingref;
	public float Randomvalue;
	float privateRotation = 5.0f,dragDown = .25f;
	public float ANIMATION_DURATION = 2.0f;
	public float FRAMES_PER_SECOND = 30;
	/// <summary>
	/// The default of 10 is replaced in Start by UIcontrol.Assignprojectiledamagevalue.
	/// </summary>
	public int ApplydamagetoAI=10;

	void OnCollisionEnter(Collision col){
		if(col.transform != null){
			if(col.transform.tag != "Border"){
				this.gameObject.SetActive(false);
				Explosionobjectcreated = Poolmanager.Obj.GetPoolobject(16);
				if(Explosionobjectcreated!=null){
					Explosionobjectcreated.transform.position = this.transform.position;
					// Damage is sent only when a pooled explosion object was obtained.
					Applydamage(ApplydamagetoAI);
				}
			}
		}
	}

	/// <summary>
	/// Clears the path index, flags and velocities so the pooled object starts clean on its next
	/// enable.
	/// </summary>
	void OnDisable(){
		pointcount = 0;
		Movenow = false;
		Forwardforcenow = false;
		Rigidbody rigidBody = this.GetComponent<Rigidbody>();
		rigidBody.angularVelocity = Vector3.zero;
		rigidBody.velocity = Vector3.zero;
	}

	void OnEnable(){
		// Cancelling first stops a timer left from an earlier activation from cutting the new
		// flight short.
		CancelInvoke ("Checkfordisable");
		Invoke ("Checkfordisable",10);

		Invoke ("CheckNow", 0.01f);

	}

	void Checkfordisable(){
		this.gameObject.SetActive(false);
	}
	void Start () {

		if(Checksnaping.Obj){
			_Checksnapingref = Checksnaping.Obj;
		}
		ApplydamagetoAI = UIcontrol.Assignprojectiledamagevalue;
	}
	void CheckNow(){

		one = this.gameObject;
		two = Aircraftcontroller.Obj.SnapTarget.gameObject;
		distance = Vector3.Distance(one.transform.position,two.transform.position);
		// distance serves as the miss spread and, inside parabolicMovement, as the arc height, so
		// it must be set before the path is built. For example, a target 400 units away gives 10,
		// so the offset is drawn from -10 to 10 and the arc peaks 10 units above the midpoint.
		distance = distance/40;
		Randomvalue = UnityEngine.Random.Range(-distance,distance);
		if(_Checksnapingref.Istriggered){
			Randomvalue = 0;
		}
		// The offset moves the aim point along the target's right axis and again by the same
		// amount in world z.
		Targetpos = two.transform.position+two.transform.right*Randomvalue;
		Targetpos.z += Randomvalue;
		Path = parabolicMovement(one.transform.position,Targetpos);
		Movenow = true;
		// Gravity is off while the projectile follows the path points, so it does not sag between
		// them.
		this.GetComponent<Rigidbody>().useGravity = false;
	}
	void LateUpdate(){
		if(Movenow){
			this.transform.position = Vector3.MoveTowards(this.transform.position,Path[pointcount],500*Time.deltaTime);
			this.transform.forward = Vector3.RotateTowards(this.transform.forward, Path[pointcount]-this.transform.position, 100*Time.deltaTime,0);
			float dist = Vector3.Distance(this.transform.position,Path[pointcount]);
			// Within 0.5 units the index moves on to the next point, stopping at the last one.
			if(dist<0.5f){
				if(pointcount < Path.Length-1){
					pointcount= pointcount+1;
				}
			}
			// MoveTowards lands exactly on the final point, and Unity's Vector3 equality compares
			// approximately.
			if (this.transform.position == Path[Path.Length-1])
			{
				Movenow = false;
				this.GetComponent<Rigidbody>().useGravity = true;
				Forwardforcenow =true;
				Addforce ();

			}
		}
	}


	void Addforce(){
		this.GetComponent<Rigidbody>().AddForce(this.transform.forward*this.GetComponent<Rigidbody>().mass*500,ForceMode.Impulse);
	}
	void OnDrawGizmos() {


	}
	/// <summary>
	/// Fits y = A z² + B z + C through the start, the raised midpoint and the arrival in the z-y
	/// plane, then samples ANIMATION_DURATION*FRAMES_PER_SECOND points (60 by default) with z and x
	/// stepped linearly. Because the step is added before each sample, the first point lies one
	/// step past the start and the last lands on the arrival.
	/// </summary>
	public Vector3[] parabolicMovement(Vector3 startingPos, Vector3 arrivingPos) {
		int totalNumberOfAnimationFrames = (int)(ANIMATION_DURATION*FRAMES_PER_SECOND);
		Vector3[] Path = new Vector3[totalNumberOfAnimationFrames];
		Vector3 startingPosYZ = new Vector3(0,startingPos.y,startingPos.z);
		Vector3 arrivingPosYZ = new Vector3(0,arrivingPos.y,arrivingPos.z);

		Vector3 center;

		Vector3 transitionPoint;

		transitionPoint = ((arrivingPosYZ-startingPosYZ)/2);


		Vector3 distanceFromTrajectory = new Vector3(0,distance,0);
		transitionPoint= transitionPoint+distanceFromTrajectory;
		center = startingPosYZ + transitionPoint;

		float startingPosZ = (startingPos.z );
		float startingPosY = (startingPos.y );

		//first transitionPoint
		float transitionPosZ = (center.z );
		float transitionPosY = (center.y );

		// last position
		float arrivingPosZ = (arrivingPos.z );
		float arrivingPosY = (arrivingPos.y );

		// Shared denominator of the three-point solve for A, B and C.
		float det = (startingPosZ - arrivingPosZ)*(startingPosZ - transitionPosZ)*(arrivingPosZ - transitionPosZ);
		// distance between each frame along X and Z
		float zFrameDistance = (arrivingPos.z - startingPos.z)/totalNumberOfAnimationFrames;
		float xFrameDistance = (arrivingPos.x - startingPos.x)/totalNumberOfAnimationFrames;

		// formula calculations

		float A = (transitionPosZ * ( arrivingPosY -startingPosY) + arrivingPosZ * (startingPosY - transitionPosY ) +  startingPosZ * (transitionPosY - arrivingPosY )) / det;

		float B =   (float)( Math.Pow(transitionPosZ,2) *(startingPosY -arrivingPosY)
			+ Math.Pow(arrivingPosZ,2)*(transitionPosY-startingPosY) 
			+ Math.Pow(startingPosZ,2) * (arrivingPosY - transitionPosY)) / det;
		float	C =   (arrivingPosZ*transitionPosZ *(arrivingPosZ - transitionPosZ)*startingPosY 
			+ transitionPosZ * startingPosZ * (transitionPosZ - startingPosZ) *arrivingPosY
			+ startingPosZ * arrivingPosZ * ( startingPosZ - arrivingPosZ) * transitionPosY ) / det;

		float posZ = startingPos.z;
		float posX = startingPos.x;

		for(int i = 0; i < ( totalNumberOfAnimationFrames ); ++ i) {

			posZ = posZ + zFrameDistance;
			posX = posX + xFrameDistance;

			float posY =   (A * (posZ*posZ))  +  B * posZ + C;
			Path[i] = new Vector3(posX, posY, posZ);
		}	

		return Path;
	}

	public void Applydamage(int damagevalue){
		// Each collider within 20 units gets CheckDamage sent up its hierarchy, and objects
		// without a receiver are skipped.
		Collider[] hitColliders = Physics.OverlapSphere(transform.position, 20);
		foreach (Collider hitCollider in hitColliders) {
			hitCollider.SendMessageUpwards ("CheckDamage", damagevalue ,SendMessageOptions.DontRequireReceiver);
		}

	}
}
