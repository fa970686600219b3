/*
 * When disabled, moves every object in Allobjects back under this object at its origin; OnEnable
 * does nothing with them.
 */
using UnityEngine;



using UnityEngine.EventSystems;






public class Grenadegroup : MonoBehaviour {

	public GameObject[] Allobjects;
	
	void OnEnable()
	{
		for(int a = 0; a<Allobjects.Length; a++)
		{
		}
	}

	void OnDisable()
	{
		for(int a = 0; a<Allobjects.Length; a++)
		{
			Allobjects[a].transform.parent = this.transform;
			Allobjects[a].transform.localPosition = Vector3.zero;
		}
	}
}
