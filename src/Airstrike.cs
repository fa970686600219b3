/*
 * Shows a formation of strike aircraft for five seconds at a time. Awake records each plane's
 * local pose, sets the static Obj and hides the object. Makeobjectenable, invoked by
 * Aircraftcontroller, shows the formation again, which reactivates every plane and schedules the
 * disable. Disabling puts each plane back at its recorded pose.
 */
using UnityEngine;

public class Airstrike : MonoBehaviour {
	public GameObject[]Aircrafts;
	public static Airstrike Obj;
	public Vector3[]Initialaircraftspos;
	public Vector3[]Initialaircraftangles;
	// Use this for initialization
	void Awake () {
		Initialaircraftspos = new Vector3[Aircrafts.Length];
		Initialaircraftangles = new Vector3[Aircrafts.Length];
		for (int i=0; i<Aircrafts.Length; i++) {
			Initialaircraftspos [i] = Aircrafts [i].transform.localPosition;
			Initialaircraftangles [i] = Aircrafts [i].transform.localEulerAngles;
		}
		Obj = this;
		this.gameObject.SetActive (false);
	}
	public void Makeobjectenable()
	{
		this.gameObject.SetActive (true);
	}
	void OnEnable () {
		Invoke ("Disableitnow", 5);
		for (int i=0; i<Aircrafts.Length; i++) {
			Aircrafts [i].SetActive (true);
		}
	}
	void Disableitnow () {
		gameObject.SetActive (false);
		CancelInvoke ("Disableitnow");
	}
	void OnDisable()
	{
		Resetpositions ();
	}
	public void Resetpositions () {
		
		for (int i=0; i<Aircrafts.Length; i++) {
			Aircrafts [i].transform.localPosition = Initialaircraftspos [i];
			Aircrafts [i].transform.localEulerAngles = Initialaircraftangles [i];
		}
	}
}
