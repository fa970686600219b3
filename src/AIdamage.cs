/*
 * Tracks the health of a destructible AI object and turns it into wreckage at zero. Start records
 * the starting health and, one second later, adds the object's type to UIcontrol's level targets.
 * If the object has a health bar, Start also keeps its pivot facing the player. LateUpdate places
 * the map icon whenever one is set. CheckDamage shrinks the bar; on the first drop to zero it
 * stops upward scripts, frees the rigidbody for a delayed lift, and paints the cached renderers
 * with Damagedmaterial. It then destroys attached turrets in cascade, detaches from its parent,
 * updates the destroyed counts, checks for level completion and plays a random blast clip.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AIdamage : MonoBehaviour {

	/// <summary>
	/// Sets which UIcontrol target and destroyed counters this object adds to. Tower, Ship and None
	/// add to neither.
	/// </summary>
	public AItype _CurrentAItype;
	
	public enum AItype
	{
		Properties,
		Canons,
		Tower,
		Boat,
		Ship,
		Chopper,
		Tanker,
		None
	}
	public bool IsDamaged;
	public GameObject Healthbar;
	public GameObject Healthbarpivot;
	public GameObject Iconobj;
	public int Healthvalue=100;
	/// <summary>
	/// Stored as a float so that Healthvalue/Initialhealth in CheckDamage is a fractional division.
	/// </summary>
	public float Initialhealth;
	[HideInInspector]
	public GameObject Playerobj;
	[HideInInspector]
	public GameObject Mapcamerobj;
	public GameObject Explosionobj;
	Vector3 mapcameraoffset;
	Vector3 newpos;
	Vector3 currentpos;
	Vector3 mapcamerapos;
	Vector3 mappos;
	public Vector3 Scalevalue=Vector3.one;
	public Renderer[] Allrenderers;
	public Material Damagedmaterial;
	/// <summary>
	/// Setting this refills Allrenderers on the next LateUpdate. CheckDamage only uses the cached
	/// array.
	/// </summary>
	public bool Getnow;
	/// <summary>
	/// Turrets mounted on this object. Each one removes itself through _ParentAIdamageref when it
	/// dies.
	/// </summary>
	public List<AIattackscript> _AIattackscriptref;
	public AIdamage _ParentAIdamageref;
	public AudioClip[] Allblastclips;




	void LateUpdate () {
		if(Getnow){
			Getnow=false;
			Allrenderers=GetComponentsInChildren<Renderer>();
		}
		if(Iconobj){
			CheckMapobj();
		}
	}
	void Start () {
		Initialhealth=Healthvalue;
		Scalevalue.x=1f;
		if(Healthbar){
			Healthbar.transform.localScale=Scalevalue;
			if(Aircraftcontroller.Obj){
				Playerobj=Aircraftcontroller.Obj.gameObject;
			}
			// Playerobj and Mapcamerobj are assigned only in this branch, when a health bar
			// exists.
			Mapcamerobj=Aircraftcontroller.Obj.Mapcamera.gameObject;
			StartCoroutine(CheckHealthbarcontent());
		}
		if(Iconobj){
			// Unparenting lets CheckMapobj place the icon in world space, free of this object's
			// rotation and scale.
			Iconobj.transform.parent=null;
			Iconobj.transform.localScale=Vector3.one*10f;
			Iconobj.gameObject.layer=11;
		}
		Invoke("SetTargetvalues",1f);
		if(GetComponent<Rigidbody>()){
			// The body stays kinematic until CheckDamage releases it on death.
			GetComponent<Rigidbody>().isKinematic=true;
		}
		if(Explosionobj){
			Explosionobj.SetActive(false);
		}
	}
	public void CheckDamage(int Damagevalue){
		Healthvalue-=Damagevalue;
		if(Healthbar){
			if(Healthvalue>=0){
				// For example, 100 starting health minus 30 damage gives a scale of 0.7. Negative
				// health skips this update, and the pivot is hidden further down anyway.
				Scalevalue.x=Healthvalue/Initialhealth;
				Scalevalue.x=Mathf.Clamp(Scalevalue.x,0,1);
				Healthbar.transform.localScale=Scalevalue;
			}
		}
		if(Healthvalue<=0){
			// Hits after death return here, so counters, cascades and effects run only once.
			if(IsDamaged){
				return;
			}
			// SendMessageUpwards reaches this object and its ancestors, which stops an
			// AIattackscript or AIchopper found there.
			gameObject.SendMessageUpwards("Stopcoroutinenow",SendMessageOptions.DontRequireReceiver);
			if(GetComponent<Rigidbody>()){
				GetComponent<Rigidbody>().isKinematic=false;
				GetComponent<Rigidbody>().useGravity=true;
				CancelInvoke("Applyforce");
				// The upward impulse comes 0.2 seconds after release. Cancelling first keeps a
				// single call pending.
				Invoke("Applyforce",0.2f);
			}
			gameObject.layer=15;

			for(int i=0;i<Allrenderers.Length;i++){
				// The whole array is assigned at once so that every material slot is replaced, not
				// just the first.
				if(Allrenderers[i].materials.Length>1){
					Material[] tempmats=new Material[Allrenderers[i].materials.Length];
					for(int j=0;j<tempmats.Length;j++){
						tempmats[j]=Damagedmaterial;
					}
					Allrenderers[i].materials=tempmats;
				}else{
					Allrenderers[i].material=Damagedmaterial;
				}
				Allrenderers[i].gameObject.layer=15;
			}
			if(Healthbarpivot){
				Healthbarpivot.gameObject.SetActive(false);
			}
			if(_AIattackscriptref.Count>0){
				// Attached turrets are destroyed as well. Applyfulldamage deals at least their
				// full starting health, and each one cascades to its own list. The loop runs from the
				// end, since a locked turret removes itself from this list as it dies.
				for(int i=_AIattackscriptref.Count-1;i>=0;i--){
					_AIattackscriptref[i].Dontchecknow=true;
					if(_AIattackscriptref[i]._Thisdamageref){
						_AIattackscriptref[i]._Thisdamageref.Applyfulldamage();
					}
				}
			}
			if(_ParentAIdamageref){
				// Unregisters from the parent's turret list while the parent may be looping over
				// it backwards.
				_ParentAIdamageref._AIattackscriptref.Remove(GetComponent<AIattackscript>());
				if(Checksnaping.Obj){
					Checksnaping.Obj.Resetsnapobject();
				}
			}
			IsDamaged=true;
			UpdateDamagedAI();
			// Runs after UpdateDamagedAI so the completion check sees this destruction counted.
			if(UIcontrol.Obj.CheckLevelcompletestats()){
				UIcontrol.Obj.Showprelevelcomplete();
			}
			if(Iconobj){
				Iconobj.SetActive(false);
			}
			if(Explosionobj){
				Explosionobj.SetActive(true);
			}

			if(Checksnaping.Obj && Checksnaping.Obj.Triggeredobj==gameObject){
				Checksnaping.Obj.Resetsnapobject();
			}
			if(Explosionobj!=null){
				if(Explosionobj.GetComponent<AudioSource>()){
					Explosionobj.GetComponent<AudioSource>().spatialBlend= 1.0f;
					Explosionobj.GetComponent<AudioSource>().minDistance=100;
					Explosionobj.GetComponent<AudioSource>().maxDistance=150;
					Explosionobj.GetComponent<AudioSource>().dopplerLevel= 0;
					// Integer Random.Range excludes the length, so any clip index can be picked.
					Explosionobj.GetComponent<AudioSource>().clip=Allblastclips[Random.Range(0,Allblastclips.Length)];
					Explosionobj.GetComponent<AudioSource>().Play();
				}

			}
		}
	}
	void Applyforce(){
		// An impulse of mass * 10 gives an upward speed change of 10 units per second, whatever
		// the mass.
		GetComponent<Rigidbody>().AddForce(GetComponent<Rigidbody>().mass*Vector3.up*10f,ForceMode.Impulse);
	}
	/// <summary>
	/// Re-aims the bar pivot every 0.1 seconds by restarting itself.
	/// </summary>
	IEnumerator  CheckHealthbarcontent(){
		CheckAIHealthbar();
		yield return new WaitForSeconds(0.1f);
		StartCoroutine(CheckHealthbarcontent());
	}
	void CheckAIHealthbar(){
		if(!UIcontrol.IsGameStarted){
			return;
		}
		Vector3 dir = Playerobj.transform.position - transform.position;
		dir.Normalize ();
		Healthbarpivot.transform.rotation = Quaternion.LookRotation(dir,Vector3.up);
	}
	IEnumerator  CheckMapobjnow(){
		CheckMapobj();
		yield return new WaitForSeconds(0.01f);
		StartCoroutine(CheckMapobjnow());
	}
	/// <summary>
	/// Only the object's y is zeroed, so the offset keeps the camera's height, and the clamp to 9
	/// applies to the 3D length. For example, a camera at (0,30,0) and an object at (40,0,0) give
	/// an offset of (-40,30,0) with length 50. Clamped to (-7.2,5.4,0), that places the icon at
	/// (7.2,0,0).
	/// </summary>
	void CheckMapobj(){
		if(!UIcontrol.IsGameStarted){
			return;
		}
		currentpos=transform.position;
		mapcamerapos=Mapcamerobj.transform.position;
		currentpos.y=0;
		mapcameraoffset=Mapcamerobj.transform.position-currentpos;
		newpos=Vector3.ClampMagnitude(mapcameraoffset,9f);
		mappos=Mapcamerobj.transform.position-newpos;
		mappos.y=0;
		Iconobj.transform.position=mappos;
	}
	public void Applyfulldamage(){
		// Deals damage equal to the starting health, which takes any living object to zero or
		// below.
		CheckDamage(Mathf.RoundToInt(Initialhealth));
	}
	public void SetParentnow(AIdamage ParentRef){
		_ParentAIdamageref=ParentRef;
	}
	/// <summary>
	/// Tower and Ship have no destroyed counter here.
	/// </summary>
	void UpdateDamagedAI(){
		if(_CurrentAItype==AItype.Properties){
			UIcontrol.Obj.Noofpropertiesdestroyed++;
		}
		if(_CurrentAItype==AItype.Canons){
			UIcontrol.Obj.NoofcanonsDestroyed++;
		}
		if(_CurrentAItype==AItype.Chopper){
			UIcontrol.Obj.Noofchoppersdestroyed++;
		}
		if(_CurrentAItype==AItype.Boat){
			UIcontrol.Obj.Noofboatsdestroyed++;
		}
		if(_CurrentAItype==AItype.Tanker){
			UIcontrol.Obj.Nooftankersdestroyed++;
		}
	}
	void SetTargetvalues(){
		if(_CurrentAItype==AItype.Properties){
			UIcontrol.Obj.Targetproperties++;
		}
		if(_CurrentAItype==AItype.Canons){
			UIcontrol.Obj.TargetCanonos++;
		}
		if(_CurrentAItype==AItype.Chopper){
			UIcontrol.Obj.TargetChoppers++;
		}
		if(_CurrentAItype==AItype.Boat){
			UIcontrol.Obj.TargetBoats++;
		}
		if(_CurrentAItype==AItype.Tanker){
			UIcontrol.Obj.TargetTankers++;
		}
	}
}
