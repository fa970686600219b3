using UnityEngine;

public class Orbitmovement : MonoBehaviour {
    public float RotateSpeed = 5.0f;
    public GameObject Targetobj;
    private Vector3 _centre;
    public float _angle;
    public float Radius;

    public Vector3 Targetpos;
    public Transform Cameraobj;
    float Verticalvalue;
    float _horizontalangle;
    Vector3 accel;
    // Use this for initialization
    void Start () {

    }
	
	// Update is called once per frame
	void Update () {
        CamUpdate();
    }

    void CamUpdate()
    {
        _centre = Targetobj.transform.position;
        // The axis inputs advance the orbit angles at 1.5 × RotateSpeed radians per second at full
        // input.
        _angle += RotateSpeed * Time.deltaTime * Input.GetAxis("Vertical") * 1.5f;
        _horizontalangle += RotateSpeed * Time.deltaTime * Input.GetAxis("Horizontal") * 1.5f;

        Vector3 yfact = transform.up * Mathf.Cos(_angle);
        Vector3 zfact = transform.forward * Mathf.Sin(_angle);
        Vector3 xfact = transform.right * Mathf.Sin(_horizontalangle);

        // Uses this object's own up, forward and right axes. Angles of 0 put the camera Radius
        // units below the target.
        Targetpos = _centre + (yfact + zfact + xfact)*  Radius * -1.0f;
        transform.position = Targetpos;
        Vector3 relativePos = Targetobj.transform.position - Cameraobj.transform.position;
        relativePos.Normalize();

         // A factor of 50 × deltaTime reaches 1 at 0.02 s frames, so the camera snaps to the
         // target at that rate or slower.
         Cameraobj.transform.rotation = Quaternion.Lerp(Cameraobj.transform.rotation, Quaternion.LookRotation(relativePos, Vector3.up), 50.0f * Time.deltaTime);
    }

}
