using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

// This script will rotate the camera around a object
// Example: it would be appropraite to have this script attached to the players camera in a thrid person game
// You can also use this when making a spectate camera, or for a perhaps a main menu orbit like the Titan Quest menu

[AddComponentMenu("Camera-Control/Mouse Orbit with zoom")]
public class MouseOrbitImproved : MonoBehaviour
{
    public Transform target;
    public float distance = 5.0f;
    public float xSpeed = 120.0f;
    public float ySpeed = 120.0f;
    public float yMinLimit = -20f;
    public float yMaxLimit = 80f;
    public float distanceMin = 20f;
    public float distanceMax = 20f;
    private Rigidbody rigidbody;

    public static bool isRotatenow = false;
    [HideInInspector]
    public float x = 0.0f;
    [HideInInspector]
    public float y = 0.0f;

    LayerMask _Layermaskval;

    public bool IsTutorial;
    public bool IsRestrictCamera;

    float Diff;
    // It's for movingcamera
    public GraphicRaycaster _Raycaster;
    public EventSystem _Eventsystemref;
    private PointerEventData _pointereventdata;
    public Rigidbody _Playerrigidbody;
    float Xdiff;
    float Ydiff;
    float Xdiff1;
    float Ydiff1;
    RaycastHit hit;
    public Vector3 Initialpos;


    public Vector3 Movedpos;
    public static bool Movednow;
    float Moveoffset;

    Ray ray;

    Vector3 negDistance;
    Vector3 position;
    Quaternion rotation;

    [HideInInspector]
    public float Speedofcam = 5.0f;
    public float Desiredcamspeed = 8.0f;

    int Ignorevalue = -1;

    void Start()
    {
        // Both flags start off on every scene start, whatever the inspector holds.
        IsTutorial = IsRestrictCamera = false;
        

        Vector3 angles = transform.eulerAngles;
        x = angles.y;
        y = angles.x;

        // Layer Mask
        _Layermaskval = 1 << 0 | 1 << 1 | 1 << 2 | 1 << 3;
        // Layers 0 through 3 are excluded by inverting their bits.
        _Layermaskval = ~_Layermaskval;
        // The camera speed ramps up from zero toward Desiredcamspeed.
        Speedofcam = 0.0f;
        // Implement For First Time
        Input.multiTouchEnabled = true;

        // The pitch limits are forced to 5 to 65 degrees here, overriding inspector values.
        yMinLimit = 5.0f;
        yMaxLimit = 65.0f;
        isRotatenow = false;

        Rotatenow();

        _pointereventdata = new PointerEventData(_Eventsystemref);
    }

    void FixedUpdate()
    {
        Follownow();

        if (Input.touchCount < 0)
        {
            return; // Returns back to whatever called it.
        }

        // For Movement - CamerA
        for (int i = 0; i < Input.touches.Length; i++)
        {
            // A new touch starts rotation and resets the drag counter.
            if (Input.GetTouch(i).phase == TouchPhase.Began)
            {
                isRotatenow = true;
                Moveoffset = 0;
                Movednow = false;
            }

            if (Input.GetTouch(i).phase == TouchPhase.Moved)
            {                             
                // Counts fixed steps in which the touch moved. More than 10 by release marks
                // Movednow.
                Moveoffset += 1.0f;
            }

            if (isRotatenow && i == Input.touches.Length - 1)
            {
                // Rotatenow adds every touch's delta, so it runs once a step, on the last touch.
                Rotatenow();
            }

            if (Input.GetTouch(i).phase == TouchPhase.Ended || Input.GetTouch(i).phase == TouchPhase.Canceled)
            {
                isRotatenow = false;
                if (Moveoffset > 10)
                {
                    Movednow = true;
                }
            }
        }
       
    }

    void Rotatenow()
    {
        if (target)
        {  
            if (Input.touchCount < 0)
            {
                return;
            }
            for(int index = 0; index<Input.touchCount; index++)
            {
                // Each pixel of drag turns the camera by half a degree.
                x += Input.GetTouch(index).deltaPosition.x * 0.5f;
                y -= Input.GetTouch(index).deltaPosition.y * 0.5f;
            }

          
            
            
            y = ClampAngle(y, yMinLimit, yMaxLimit);
        }
    }

    void Follownow()
    {
        Speedofcam = Mathf.Lerp(Speedofcam, Desiredcamspeed, 1.0f * Time.deltaTime);

        rotation = Quaternion.Euler(y, x, 0);
        // With distanceMin and distanceMax both 20, the scroll wheel has no effect and distance
        // stays at 20.
        distance = Mathf.Clamp(distance - Input.GetAxis("Mouse ScrollWheel") * 5, distanceMin, distanceMax);
        negDistance = new Vector3(0.0f, 0.0f, -distance);
        // Places the camera distance units behind the target along the yaw and pitch rotation.
        position = rotation * negDistance + target.position;

        // This runs from FixedUpdate, so deltaTime is the fixed step. A 0.02 s step closes 10% of
        // the gap per step.
        transform.position = Vector3.Lerp(transform.position, position, 5.0f * Time.deltaTime);

        // The camera aims at Lookobj, which may differ from the orbit target.
        transform.LookAt(Lookobj.transform);
    }

    /// <summary>
    /// Wraps the angle by at most 360 once, then clamps it. For example, 370 becomes 10 and is then
    /// limited to min..max.
    /// </summary>
    public static float ClampAngle(float angle, float min, float max)
    {
        if (angle < -360)
            angle += 360;
        if (angle > 360)
            angle -= 360;
        
        return Mathf.Clamp(angle, min, max);
    }

    public GameObject Lookobj;
}
