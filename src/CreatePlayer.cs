using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Advertisements;


public class CreatePlayer : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		// Index 0 loads the prefab "Aircraft_1" from a Resources folder. The spawn uses this
		// object's position with no rotation.
		Instantiate(Resources.Load("Aircraft_" + (Upgradepage.Chopperindexvalue + 1)), transform.position, Quaternion.identity);

	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
