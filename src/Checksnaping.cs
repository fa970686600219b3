/*
 * Keeps one snap target locked on an undamaged AIdamage object inside this trigger, and shows an
 * icon that faces the player while it is locked. OnTriggerStay locks by parenting Snaptarget to
 * the collider, or to its first attack script if it has any. OnTriggerExit or Resetsnapobject
 * returns it to this object and hides the icon. Istriggered blocks new locks until one of those
 * clears it. Obj holds the last instance awakened.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Advertisements;


public class Checksnaping : MonoBehaviour {
	public bool Istriggered;
	public GameObject Missileobj;
	[HideInInspector]
	public GameObject Triggeredobj;
	public GameObject Snaptarget;
	public GameObject SnaptargetIcon;
	public static Checksnaping Obj;

	private Transform Playerobj;
	public BoxCollider Thiscollider;
	public Bounds Initialcollidervalues;
	public Bounds Currentboudvalues;
	
	void Awake()
	{
		Obj = this;
	}

	void Start ()
	{
		if(Aircraftcontroller.Obj)
		{
			Playerobj = Aircraftcontroller.Obj.transform;
		}
    }

	public void AssignCollidervalues(Vector3 sizevalues)
	{
		Thiscollider.size = sizevalues;
	}

	void LateUpdate()
	{
		if(SnaptargetIcon.activeSelf)
		{
			// Playerobj is set in Start only when Aircraftcontroller.Obj exists.
			SnaptargetIcon.transform.LookAt(Playerobj);
		}
	}

	void OnTriggerStay(Collider col)
	{
		if(Istriggered || col.gameObject.layer == 13)
		{
			return;
		}
		if(col.GetComponent<AIdamage>())
		{
			if(!col.GetComponent<AIdamage>().IsDamaged)
			{
				Triggeredobj = col.gameObject;
				Istriggered = true;
				Snaptarget.transform.parent = col.transform;
				Snaptarget.transform.localPosition = Vector3.zero;
				if(col.GetComponent<AIdamage>()._AIattackscriptref.Count>0)
				{
					for(int a = 0; a<col.GetComponent<AIdamage>()._AIattackscriptref.Count; a++)
					{
						// Each attack script's damage component gets this AIdamage as its parent
						// before the snap moves to the first script.
						col.GetComponent<AIdamage>()._AIattackscriptref[a]._Thisdamageref.SetParentnow(col.GetComponent<AIdamage>());
					}
					SetSnapobjectnow(col.GetComponent<AIdamage>()._AIattackscriptref[0].gameObject);
				}
				SnaptargetIcon.SetActive(true);
			}
		}
	}

	void OnTriggerExit(Collider col)
	{
			Snaptarget.transform.parent = this.transform;
			Snaptarget.transform.localPosition = Vector3.zero;
			Istriggered = false;
			SnaptargetIcon.SetActive(false);
	}

	public void SetSnapobjectnow(GameObject obj)
	{
		Triggeredobj = obj;
		Istriggered = true;
		Snaptarget.transform.parent = obj.transform;
		Snaptarget.transform.localPosition = Vector3.zero;
	}

	public void Resetsnapobject()
	{
		Snaptarget.transform.parent = this.transform;
		Snaptarget.transform.localPosition = Vector3.zero;
		Istriggered = false;
		SnaptargetIcon.SetActive(false);
	}
}
