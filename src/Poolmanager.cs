using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Object pools: Poolprefabs[index] is copied Poolsize times when this wakes. GetPoolobject hands
/// out an inactive copy, made active, or null when every copy is in use or the index has no prefab.
/// </summary>
public class Poolmanager : MonoBehaviour {

	public static Poolmanager Obj;
	public GameObject[] Poolprefabs;
	public int Poolsize = 20;
	List<GameObject>[] Pools;

	void Awake(){
		Obj = this;
		Pools = new List<GameObject>[Poolprefabs.Length];
		for(int i=0;i<Poolprefabs.Length;i++){
			Pools[i] = new List<GameObject>();
			for(int j=0;Poolprefabs[i] && j<Poolsize;j++){
				GameObject copy = (GameObject)Instantiate(Poolprefabs[i],transform.position,Quaternion.identity);
				copy.SetActive(false);
				Pools[i].Add(copy);
			}
		}
	}
	public GameObject GetPoolobject(int index){
		if(index>=Pools.Length){
			return null;
		}
		foreach(GameObject obj in Pools[index]){
			if(!obj.activeSelf){
				obj.SetActive(true);
				return obj;
			}
		}
		return null;
	}
}
