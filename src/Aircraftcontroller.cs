/*
 * Flies the player aircraft, and other scripts reach it through the static Obj. Once the game has
 * started, each physics step runs Flynow and then CheckProjectiletarget. Flynow turns device tilt
 * into yaw, pitch and roll, eases speed toward the forward, reverse or idle target, keeps altitude
 * within a band above the ground and carries the map camera along. CheckProjectiletarget then
 * places the aiming target where the camera's direction ray lands. LateUpdate maps the F, G and H
 * keys to the three weapon systems and scales engine particle lifetime with throttle.
 */
using UnityEngine;
using UnityEngine.AI;
public class Aircraftcontroller : MonoBehaviour {
	public float Maxspeed = 1500;
	float Horizontalvalue;
	float Verticalvalue;
	float Rollvalue;
	public bool UseKeys = false;

	public static Aircraftcontroller Obj;

	public Weaponsystem[]_Weaponsystemref;
	public float PlayerHealthvalue=100;
	public GameObject Chopperobj;
	public GameObject AItargetobj;
	public float Targetobjscanradiusvalue=150;

	public GameObject Followobj;
	public GameObject Lookobj;
	public Vector3 Hitpointpos;
	public LayerMask _layer;
	public float Xangle;
	float camxangle;
	public GameObject Mapcamera;
	UIcontrol _UIcontrolref;
	Vector3 AddRot;
	public ParticleSystem[]Engineparticles;
	float Startlifetime=.15f;
	public float Initiallifetime=.25f;
	public float Maxlifetime=.35f;
	Checksnaping _Checksnapref;
	public bool IsDamaged;
	int count;
	Vector3 currentprojectilepos;
	public float val;
	public GameObject Targetobjectforcam;
	public GameObject Targetobj;
	public GameObject Targetobjmissileobj;
	public GameObject SnapTarget;
	public bool Targetonhitpoint;
	Vector3 Targetobjeulerangle,InitialTargetobjscalevalues,Targetobjscalevalues;
	Vector3 Mappos,Mapeulerangles,currentrot;
	public float RotationSpeed = 100;
	public float speed = 10;
	public GameObject[]Shootingparticles;
	float yfactor;
	float changeposY;
	Vector3 currentpos,Checkgroundpos;
	public float MinYposition;
	RaycastHit hit,hit1;
	public float AssignDirectionvalue,Changedirection,assignspeed;
	float refvalue;
	public bool Isforward;
	public bool IsReverse;
	Vector3 dir;
	void Awake()
	{
		Obj = this;
		// Layers 8 and 12 are set and then inverted, so every raycast in this class hits all
		// layers except those two.
		_layer = (1 << 8) | (1 << 12);
		_layer=~_layer;
		// Detached from the aircraft, the map camera takes no roll or pitch from it; Flynow sets
		// its position and yaw directly.
		Mapcamera.transform.parent = null;
	}
	// Use this for initialization
	void Start () {
		
		
		if (UIcontrol.Obj) {
			_UIcontrolref = UIcontrol.Obj;
		}

		if (Checksnaping.Obj !=null) {
			_Checksnapref = Checksnaping.Obj;
			Targetobj = Checksnaping.Obj.gameObject;
			Targetobjmissileobj =Checksnaping.Obj.Missileobj.gameObject;
			SnapTarget = Checksnaping.Obj.Snaptarget.gameObject;
			if (Targetobj.GetComponent<BoxCollider> ()) {
				
				// The scan box becomes a cube whose side is the scan radius, 150 by default.
				Targetobj.GetComponent<BoxCollider> ().size = new Vector3 (Targetobjscanradiusvalue, Targetobjscanradiusvalue, Targetobjscanradiusvalue);
			}
		}
		// CheckProjectiletarget restores this scale each step the aim ray hits something.
		InitialTargetobjscalevalues = Targetobj.transform.localScale;

		Enableshootparticles (false);

		if (GetComponent<AudioSource> ()) {
			GetComponent<AudioSource> ().volume = .15f;
			GetComponent<AudioSource> ().Play ();
			GetComponent<AudioSource> ().loop = true;
			GetComponent<AudioSource> ().spatialBlend = 0;
		}
	}
	void Flynow()
	{
		Vector3 accel = Input.acceleration;
		// Yaw accumulates, so holding a sideways tilt keeps turning the aircraft, while roll is
		// recomputed from the current tilt each step.
		Horizontalvalue = Horizontalvalue + accel.x*RotationSpeed*Time.deltaTime;
		Verticalvalue = (accel.y - accel.z) * RotationSpeed; 
		Rollvalue = accel.x * RotationSpeed*20*Time.deltaTime;
		if (Isforward) {
			// A lerp factor of 0.5*deltaTime closes about 1% of the gap to Maxspeed per 0.02 s
			// step. Reverse aims at 80% of Maxspeed, -1200 by default.
			assignspeed = Mathf.Lerp(assignspeed,Maxspeed,.5f * Time.deltaTime);
			camxangle = Camfollow.Obj._angle - 1.5f;
		}  else if (IsReverse) {
			assignspeed = Mathf.Lerp(assignspeed,-(Maxspeed*0.8f),.5f * Time.deltaTime);
			camxangle = Camfollow.Obj._angle - 1.5f;
		}
		else {
			assignspeed = Mathf.Lerp(assignspeed,0,.5f * Time.deltaTime);
			camxangle = 0;
		}
		// The pitch target is 60 times the camera angle's offset from 1.5, clamped to ±15 degrees.
		// For example, _angle 1.7 gives 12 degrees, and the chopper model tilts by half of that.
		Xangle = Mathf.Lerp(Xangle,60*camxangle,1*Time.deltaTime);
		Xangle = Mathf.Clamp(Xangle,-15,15);
		Vector3 ch = Chopperobj.transform.localEulerAngles;
		ch.x = Xangle/2;
		Chopperobj.transform.localEulerAngles = ch;
		assignspeed = Mathf.Clamp (assignspeed, -Maxspeed,Maxspeed);

		Rollvalue = Mathf.Clamp (Rollvalue, -30, 30);
		
		AddRot = new Vector3(Xangle, Horizontalvalue,-Rollvalue);
		transform.position += transform.forward * assignspeed*.1f* Time.deltaTime;
		transform.rotation = Quaternion.Lerp (transform.rotation, Quaternion.Euler(AddRot), 2 * Time.deltaTime);

		if (Physics.Raycast (transform.position, transform.up*-1, out hit, 1000, _layer)) {
			
			if (hit.transform != null &&hit.transform.tag !="Border" && hit.transform.tag =="Ground")
			{
				Checkgroundpos = hit.point;
				// The floor updates only from an object tagged Ground, and the allowed height band
				// runs from 300 to 600 units above that hit point.
				MinYposition = Checkgroundpos.y + 300;
			}
		}
		currentpos = transform.position;
		
		
		currentpos.y = Mathf.Lerp (currentpos.y,changeposY,1 * Time.deltaTime);
		// With the ground hit at y 20, the eased height is held between 320 and 620.
		currentpos.y = Mathf.Clamp (currentpos.y,MinYposition,MinYposition+300);
		transform.position = Vector3.Lerp(transform.position,currentpos,2*Time.deltaTime);
		if (Physics.Raycast (transform.position, transform.forward, out hit, 10000, _layer)) {
			if (hit.transform != null &&hit.transform.tag !="Border")
			{
				Hitpointpos = hit.point;
			}
		}

		Mappos = currentpos;
		// The map camera stays at a fixed height of 50 over the aircraft's x and z and turns only
		// with its yaw.
		Mappos.y = 50;
		Mapcamera.transform.position = Mappos;
		currentrot = transform.eulerAngles;
		Mapeulerangles = Mapcamera.transform.eulerAngles;
		Mapeulerangles.y = currentrot.y	;
		Mapcamera.transform.eulerAngles = Mapeulerangles;
	}
	void FixedUpdate () {
		// Nothing moves or aims until UIcontrol marks the game as started; CheckDamage clears that
		// flag when health runs out.
		if(!UIcontrol.IsGameStarted)
		{
			return;
		}
		Flynow ();
		CheckProjectiletarget ();
	}
	public void CheckDamage(float Damage)
	{
		// While IsDamaged is set after a death, further hits are ignored.
		if (IsDamaged) {
			return;
		}
		PlayerHealthvalue = PlayerHealthvalue - Damage;
		if (PlayerHealthvalue <= 0) {
			IsDamaged = true;
			// count tracks deaths: the first two show the resume page, and the third and later
			// show level failure.
			if (count < 2) {
				_UIcontrolref.Showresumepage ();
			} else {
				_UIcontrolref.Showlevelfail ();
			}
			count++;
			UIcontrol.IsGameStarted=false;
		}
		// Health is reported as a fraction of 100, so 75 health gives 0.75; the value can drop
		// below zero.
		_UIcontrolref.Checkplayerhealth (PlayerHealthvalue/100);
		if (Camfollow.Obj) {
			Camfollow.Obj.Shakecamera ();
		}
	}
	public void CheckAirstrike()
	{
		Targetobjmissileobj.SetActive (true);
	}
	public void Airstrikenow()
	{
		// The strike launches only when the aim ray is on a hit point or the snap trigger has a
		// target; in either case the missile marker is hidden afterwards.
		if (Targetonhitpoint || _Checksnapref.Istriggered)
		{
			if (Airstrike.Obj)
			{
				Vector3 eulangles = Airstrike.Obj.transform.eulerAngles;
				// The strike is turned 90 degrees from the aircraft's yaw and moved to the snap
				// target, then enabled 0.1 s later.
				eulangles.y = transform.eulerAngles.y + 90;
				Airstrike.Obj.transform.eulerAngles = eulangles;
				Airstrike.Obj.transform.position = SnapTarget.transform.position;
				Airstrike.Obj.Invoke ("Makeobjectenable", 0.1f);
			}
		}
		Targetobjmissileobj.SetActive (false);
	}
	void CheckProjectiletarget()
	{
		currentprojectilepos = transform.position;

		
		if (Physics.Raycast (Camfollow.Obj.Directionobj.transform.position, Camfollow.Obj.Directionobj.transform.forward, out hit, 1000, _layer)) {
			if (hit.transform != null) {
				Targetobj.transform.position = hit.point;
				// Collider size changes only on a transition. While on a hit it is a cube of the
				// scan radius; when aiming at empty space it has depth 500, unless the snap
				// trigger is active.
				if (!Targetonhitpoint) {
					Targetonhitpoint = true;
					_Checksnapref.AssignCollidervalues (new Vector3 (Targetobjscanradiusvalue, Targetobjscanradiusvalue, Targetobjscanradiusvalue));
				}
			}

			Targetobjeulerangle.y = 0;
			Targetobj.transform.eulerAngles = Targetobjeulerangle;
			Targetobj.transform.localScale = InitialTargetobjscalevalues;
		} else {
			// With no hit, the target floats 500 units along the aim direction and takes the
			// aircraft yaw last stored by Flynow.
			Targetobj.transform.position = Camfollow.Obj.Directionobj.transform.position + Camfollow.Obj.Directionobj.transform.forward * 500;
			Targetobjeulerangle = Targetobj.transform.eulerAngles;
		
			Targetobjeulerangle.y = currentrot.y;
			Targetobj.transform.eulerAngles = Targetobjeulerangle;

			if (!_Checksnapref.Istriggered) {
				if (Targetonhitpoint) {
					Targetonhitpoint = false;
					_Checksnapref.AssignCollidervalues (new Vector3 (Targetobjscanradiusvalue, Targetobjscanradiusvalue, 500));
				}
			}
		}
	}
	void LateUpdate () {
		if (Input.GetKeyDown (KeyCode.F)) {
			Shootnow();
		}
		if (Input.GetKeyDown (KeyCode.G)) {
			ShootExplosiovenow();
		}
		if (Input.GetKeyDown (KeyCode.H)) {
			ShootMissilenow();
		}
		if (Isforward) {
			// Engine trails lengthen toward Maxlifetime (0.35) while moving forward and shrink
			// back toward Initiallifetime (0.25) otherwise.
			Startlifetime = Mathf.Lerp (Startlifetime,Maxlifetime,.5f*Time.deltaTime);
		} else {
			Startlifetime = Mathf.Lerp (Startlifetime,Initiallifetime,.5f*Time.deltaTime);
		}
		if (Engineparticles.Length > 0) {
			for(int i=0;i<Engineparticles.Length;i++)
			{
				
				Engineparticles[i].startLifetime = Startlifetime;
			}
		}
	}
	/// <summary>
	/// Weapon index 0 fires bullets, 1 explosives and 2 missiles, so the array needs at least three
	/// entries.
	/// </summary>
	public void Shootnow()
	{
		_Weaponsystemref[0].ShootBulletsnow ();
	}
	public void ShootExplosiovenow()
	{
		_Weaponsystemref[1].ShootExplosives ();
	}
	public void ShootMissilenow()
	{
		_Weaponsystemref[2].Shootmissile ();
	}
	public void Forwardclicked()
	{
		Isforward = true;
	}
	public void Forwardreleased()
	{
		Isforward = false;
	}
	public void Reverseclicked()
	{
		IsReverse = true;
	}
	public void Reversereleased()
	{
		IsReverse = false;
	}
	public void Enableshootparticles(bool status)
	{
	
		for (int i=0; i<Shootingparticles.Length;i++) {
			Shootingparticles[i].SetActive(status);
		}
		
	}
}
