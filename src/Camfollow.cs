/*
 * Controls the chase camera rig. Each physics step moves Targetcamobj to the rig, then Follownow
 * moves the rig toward the aircraft's follow point at a speed tied to flight speed and turns it
 * toward the look point. CamUpdate then places the main camera on an orbit around the target
 * object, with the orbit angle driven by the device's forward tilt. Aircraftcontroller reads
 * _angle and Directionobj through the static Obj.
 */
using UnityEngine;

public class Camfollow : MonoBehaviour {
	public GameObject Followobj;
	public GameObject Lookobj;
	public GameObject Targetcamobj;
	public Rigidbody Playerobj;
	public float speed = 5.0f;
	public Aircraftcontroller _Aircraftcontrollerref;
	[Range(0.0f, 50.0f)]
	public float RotateSpeed = 1f;
	[Range(-50.0f, 50.0f)]
	public float Radius = 1f;
	public static Camfollow Obj;
	public GameObject Directionobj;
	public GameObject Maincameraobj;
	public Animator Camanim;
	public float _angle = 1.5f;
	public float Distancevalue;
	Vector3 offset ;
	float distance = 10.0f;
	public float offsetzvalue ;
	public float offsetyvalue ;
	
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;
	Vector3 Targetcamrot,Currentrot,Maincamerarot;
	Vector3 _centre;
	public Vector3 Targetpos;
	Quaternion rotation;
	public GameObject Targetobj;
	public Camera Camobj;
	float Verticalvalue;
	Vector3 accel,Initialaccel;
	Vector3 pos, rot,Assignpos,Followpos;
	Vector3 newpos;
	
	public static float angle;
	public static float height = 3.0f;
	public Vector3 checkcurrentpos;
	void Start () {
		// Obj is assigned in Start, so any script reading Camfollow.Obj from its own Awake finds
		// it unset.
		Obj = this;
		if (Aircraftcontroller.Obj) {
			_Aircraftcontrollerref = Aircraftcontroller.Obj;
		}
		Followobj = _Aircraftcontrollerref.Followobj;
		Lookobj = _Aircraftcontrollerref.Lookobj;
		Assigncamtarget ();
	}
	void Follownow () {
		Followpos = Followobj.transform.localPosition;
		speed = _Aircraftcontrollerref.assignspeed/20;
		// Rig speed is flight speed divided by 20, with a floor of 5. For example, assignspeed
		// 1500 gives 75, while 60 or any reverse speed gives 5.
		if (_Aircraftcontrollerref.assignspeed/20 < 5) {
			speed = 5;
		}
		Followobj.transform.localPosition = Followpos;
		pos = Followobj.transform.position;
		rot = Followobj.transform.eulerAngles;
		Assignpos.x = pos.x;
		// Only height is smoothed on its own; x and z are taken directly, and the whole position
		// is then lerped at twice the speed.
		Assignpos.y = Mathf.Lerp(Assignpos.y,pos.y,speed*5*Time.deltaTime);
		Assignpos.z = pos.z;
		transform.position = Vector3.Lerp(transform.position,Assignpos,speed*2*Time.deltaTime);
		Vector3 lookdirection = Lookobj.transform.position - transform.position;
		lookdirection.Normalize();
		transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(lookdirection, Vector3.up), 10*Time.deltaTime);
		CamUpdate ();
	}
	void FixedUpdate()
	{
		

		Targetcamobj.transform.position = this.transform.position;
		Targetcamrot = Targetcamobj.transform.eulerAngles;
		Currentrot = transform.eulerAngles;
		Targetcamrot.y = Currentrot.y;
		Maincamerarot = Maincameraobj.transform.localEulerAngles;
		Targetcamrot.x = Maincamerarot.x;
		Follownow ();

	}
	public void Shakecamera()
	{
		Camanim.SetTrigger ("Shakenow");
	}
	void Assigncamtarget(){

		Targetobj = _Aircraftcontrollerref.Targetobjectforcam;

		_centre= Targetobj.transform.position;
		
	}

	void CamUpdate () {
		_centre = Targetobj.transform.position;
		accel = Input.acceleration;


		// An accel.z of -0.4 is the neutral point that leaves _angle unchanged. Higher values
		// lower the angle and lower values raise it.
		Verticalvalue = accel.z+0.4f;


		_angle += RotateSpeed * Time.deltaTime *Verticalvalue* -1.5f;
		// _angle is in radians, clamped between 1 and 2 (about 57 to 115 degrees).
		_angle=Mathf.Clamp(_angle,1f,2f);
		
		Vector3 yfact = transform.up * Mathf.Cos(_angle);
		Vector3 zfact = transform.forward * Mathf.Sin(_angle);
		
		// The camera sits Radius away from the target along a blend of the rig's up and forward.
		// For example, _angle 1.5 gives cos about 0.07 and sin about 1.0, so with Radius 1 the
		// camera is almost straight behind and slightly below.
		Targetpos = _centre + (yfact+zfact) * Radius *-1; 
		Maincameraobj.transform.position = Targetpos;
		Vector3 relativePos = Targetobj.transform.position - Maincameraobj.transform.position;
		relativePos.Normalize();
		// At a 0.02 s step the factor 50*deltaTime reaches 1, so the camera effectively snaps to
		// face the target.
		Maincameraobj.transform.rotation = Quaternion.Lerp(Maincameraobj.transform.rotation, Quaternion.LookRotation(relativePos, Vector3.up), 50 * Time.deltaTime);
	}


	void OnDrawGizmos () {
	}
	/// <summary>
	/// Trails Playerobj at distance 10 behind, along its yaw minus angle, eases yaw and height by
	/// the damping values, then looks at it.
	/// </summary>
	void Cam () {
		if (!Playerobj)
			return;
		float wantedrotationangle = Playerobj.transform.eulerAngles.y - angle;
		float wantedheight = Playerobj.position.y + height;
		
		float currentrotationangle = transform.eulerAngles.y;
		float currentheight = transform.position.y;
		
		currentrotationangle = Mathf.LerpAngle(currentrotationangle, wantedrotationangle, rotationDamping * Time.deltaTime);
		
		
		
		currentheight = Mathf.Lerp(currentheight, wantedheight, heightDamping * Time.deltaTime);
		
		
		
		
		
		Quaternion CurrentRot = Quaternion.Euler(0, currentrotationangle, 0);
		checkcurrentpos = Playerobj.position;
		checkcurrentpos -= CurrentRot * Vector3.forward * distance;
		
		transform.position = Vector3.Lerp(transform.position,new Vector3(checkcurrentpos.x, currentheight, checkcurrentpos.z),speed*5*Time.deltaTime);
		
		transform.LookAt(Playerobj.transform);
	}
	

}
