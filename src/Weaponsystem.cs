/*
 * Spawns weapon shots from a shared object pool. Each call takes one pooled object per muzzle
 * point and places it at that point's position and rotation. Pool index 0 is used for bullets, 1
 * for explosives and 2 for missiles. A null from the pool skips that muzzle.
 */
using UnityEngine;

public class Weaponsystem : MonoBehaviour {
    
    public GameObject Bulletprefab;
    public GameObject [] Bulletpos;
    public GameObject Bulletcreaeted;

    public GameObject Explosiveprefab;
    public GameObject[] Explosivepos;

    public GameObject Missileprefab;
    public GameObject [] Missilepos;

    public int count;

	public void ShootBulletsnow()
    {
        for(int i = 0; i < Bulletpos.Length; i++)
        {
            Bulletcreaeted = Poolmanager.Obj.GetPoolobject(0);
            if (Bulletcreaeted != null)
            {
                Bulletcreaeted.transform.position = Bulletpos[i].transform.position;
                Bulletcreaeted.transform.rotation = Bulletpos[i].transform.rotation;
            }
        }
    }
    public void ShootExplosives()
    {
        for (int i = 0; i < Explosivepos.Length; i++)
        {
            Bulletcreaeted = Poolmanager.Obj.GetPoolobject(1); 
            if (Bulletcreaeted != null)
            {
                Bulletcreaeted.transform.position = Explosivepos[i].transform.position;
                Bulletcreaeted.transform.rotation = Explosivepos[i].transform.rotation;
            }
        }
    }

    public void Shootmissile()
    {
        // Missiles alternate between two launch points. The first call sets count to 1 and uses
        // Missilepos[1], and the next call uses Missilepos[0], so the array needs at least two
        // entries.
        if (count != 0)
            count = 0;
        else
            count = 1;

        Bulletcreaeted = Poolmanager.Obj.GetPoolobject(2);
        if (Bulletcreaeted != null)
        {
            Bulletcreaeted.transform.position = Missilepos[count].transform.position;
            Bulletcreaeted.transform.rotation = Missilepos[count].transform.rotation;
        }
    }
}
