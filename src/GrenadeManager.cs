using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.EventSystems;

/// <summary>
/// Throws CloneGrenadeObj along a ballistic arc toward the point under the main camera's centre.
/// </summary>
public class GrenadeManager : MonoBehaviour {
    public static GrenadeManager myScript;
    public bool Is_GrenadeReady;
    public GameObject GrenadeObj;
    public GameObject GrenadePos;
    public GameObject GrenadeParent;
    public GameObject CloneGrenadeObj;

    public GameObject TargetObj;
    public Vector3 Target;
    Transform myTransform;
    public float RangeValue;
    float DistNew;

    public float firingAngle = 45.0f;
    public float gravity = 9.8f;

    void Awake()
    {
		myScript = this;
    }

    void Start()
    {
        CheckGrenadeDestination();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.F))
        {
            CheckGrenadeDestination();
        }

        
    }


    public void CheckGrenadeDestination()
    {
        // Detaching the grenade keeps the flight in world space, unaffected by any parent's
        // motion.
        CloneGrenadeObj.transform.parent = null;
        CloneGrenadeObj.transform.rotation = Quaternion.identity;
        myTransform = CloneGrenadeObj.transform;
        RaycastHit hit;

        Debug.DrawRay(Camera.main.transform.position, Camera.main.transform.forward * 100.00f, Color.red);
        // Target is only updated on a hit within 100 units. On a miss, the previous Target is
        // reused.
        if (Physics.Raycast(Camera.main.transform.position, Camera.main.transform.forward * 100.00f, out  hit, 100.00f))
        {
            Target = hit.point;
        }

        // A new throw takes over the grenade, so the flight in progress stops first.
        StopAllCoroutines();
        StartCoroutine(SimulateProjectile());
    }

    // Coroutine function
    IEnumerator SimulateProjectile()
    {
         
        // Move projectile to the position to start with a given angle
        yield return new WaitForSeconds(0.0f);

        // ***********************************
        //  Spawn Position
        // ***********************************

        CloneGrenadeObj.transform.position = myTransform.position + new Vector3(0, 0, 0);

        // ***********************************
        //  Target Position
        // ***********************************
        float target_Distance = Vector3.Distance(CloneGrenadeObj.transform.position, Target);


        // Throws farther than RangeValue are shortened to RangeValue, but the grenade still faces
        // the real target.
        if (target_Distance <= RangeValue)
        {
            DistNew = target_Distance;
        }
        else
        {
            DistNew = RangeValue;
        }


        // Calculate the velocity needed to throw the object to the target at specified angle.
        float projectile_VelocitySquared = DistNew / (Mathf.Sin(2 * firingAngle * Mathf.Deg2Rad) / gravity);

        // Extract the X  Y componenent of the velocity
        float Vx = Mathf.Sqrt(projectile_VelocitySquared) * Mathf.Cos(firingAngle * Mathf.Deg2Rad);
        // projectile_VelocitySquared is d·g / sin 2θ. With d = 20, θ = 45 and g = 9.8,
        // speed is 14, Vx and Vy are about 9.9 each, and the flight lasts about 2 s. At 0 or 90
        // degrees, sin 2θ is zero.
        float Vy = Mathf.Sqrt(projectile_VelocitySquared) * Mathf.Sin(firingAngle * Mathf.Deg2Rad);

        // Calculate flight time.
        float flightDuration = DistNew / Vx;

        // Rotate projectile to face the target.
        CloneGrenadeObj.transform.rotation = Quaternion.LookRotation(Target - CloneGrenadeObj.transform.position);

        float elapse_time = 0;

        while (elapse_time < flightDuration)
        {
            // Translate works in the grenade's own axes, so local z points at the target and
            // vertical speed falls by gravity each frame.
            CloneGrenadeObj.transform.Translate(0,(Vy - (gravity * elapse_time)) * Time.deltaTime, Vx * Time.deltaTime);

            elapse_time += Time.deltaTime;

            yield return null;
        }
    }
}
