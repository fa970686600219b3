/*
 * Each frame, moves this object along a vertical arc around its starting point, driven by device
 * tilt, and aims Camobj at Targetobj. Start records the centre, and Update turns tilt into a
 * change of angle on that arc. The other helpers are alternative aiming and movement routines.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Only Start and Update are Unity message names, so the other variants run only if called
/// explicitly.
/// </summary>
public class Dummyscript : MonoBehaviour {

    public Vector2 Velocity = new Vector2(1, 0);
    [Range(0f, 50f)]
    public float RotateSpeed = 1.0f;
    [Range(0f, 50f)]
    public float Radius = 1.0f;
    public Weaponsystem _weaponsysteref;

    public GameObject Cam;
    public GameObject Cube;
    public GameObject Playerobj;
    public GameObject Targetdir;
    public LayerMask _layer;
    Vector3 currentpos;
    public float val;

    RaycastHit hit;

    float timeCounter;
    bool Direction;
    public Vector3 centerPt;

    public Vector3 position;
    public float radius;
    float distance;
    Vector3 negDistance;

    private Vector3 _centre;
    private float _angle;
    public Vector3 Targetpos;
    private Quaternion rotation;
    public GameObject Targetobj;
    public Camera Camobj;
    private float Verticalvalue;

    void Setraylayer()
    {
        _layer = 0x100;
        // Inverting the single-bit mask lets raycasts hit every layer except the one whose bit is
        // set.
        _layer = ~_layer;
    }
    void Placecubeonray()
    {
        currentpos = Playerobj.transform.position;

        if (Physics.Raycast(Targetdir.transform.position, Targetdir.transform.forward, out hit, 1000f, _layer))
        {
            if (hit.transform != null)
            {
                Cube.transform.position = hit.point;
            }
        }
        else
        {
            // With no hit within 1000 units, the cube is placed 50 units ahead along the ray.
            Cube.transform.position = Targetdir.transform.position + Targetdir.transform.forward * 50.0f;
        }

        Debug.DrawRay(Targetdir.transform.position, Targetdir.transform.forward * 1000.0f, Color.red);

    }

    void Circlewitharrows() {

        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            Direction = false;
        }

        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            Direction = true;
        }

        if (Direction)
        {
            timeCounter += Time.deltaTime;
        }
        else
        {
            timeCounter -= Time.deltaTime;
        }
       

        // timeCounter is an angle in radians, so the object circles with radius 1 in the y-z plane
        // at x = 10, taking about 6.28 seconds per turn; the arrow keys reverse the direction.
        float x = Mathf.Cos(timeCounter);
        float y = Mathf.Sin(timeCounter);
        float z = 10.0f;
        transform.position = new Vector3(z, y, x);
    }

    void Movewithaxes()
    {
        

        Vector3 axisInput = new Vector3(
       0,
            Input.GetAxis("Horizontal"),
            Input.GetAxis("Vertical")
        );
        Vector3 movedPos = transform.position + axisInput;
        Vector3 offset = movedPos - centerPt;

        // The scroll wheel zooms distance, which stays between 10 and 15.
        distance = Mathf.Clamp(distance - Input.GetAxis("Mouse ScrollWheel") * 5, 10, 15);
        negDistance = new Vector3(0.0f, 0.0f, -distance);
        position = negDistance + offset;
        transform.position = position;

        // This overwrites the position just set: the final spot adds offset, clamped to radius, on
        // top of position.
        transform.position = position + Vector3.ClampMagnitude(offset, radius);
    }

    void Start()
    {
        _centre = transform.position;
    }

    void Update()
    {
        Vector3 acceleration = Input.acceleration;
        // Tilt maps to a rate: with acceleration.y = -1 and z = 0, Verticalvalue is (-1 - 0) ×
        // -0.25 = 0.25.
        Verticalvalue =  (acceleration.y - acceleration.z) * -0.25f;
        _angle += RotateSpeed * Time.deltaTime * Verticalvalue;
        // Clamping to 0.5–3.0 radians keeps the offset between about 29 and 172 degrees from
        // straight up.
        _angle = Mathf.Clamp(_angle, 0.5f, 3.0f);

        // The offset lies in the y-z plane; with _angle 0.5 and Radius 1 it is about (0, 0.88,
        // 0.48).
        Vector3 offset = new Vector3(0.0f, Mathf.Cos(_angle), Mathf.Sin(_angle)) * Radius;

        Debug.Log("Offset value..." + _angle);

        Targetpos = _centre + offset;
        transform.position = Targetpos;

        Camobj.transform.LookAt(Targetobj.transform);

     }

    void OnDrawGizmos()
    {
    }
}
