using UnityEngine;

public class Projectile : MonoBehaviour {

	// positions
	[Tooltip("Position we want to hit")]
	public Vector3 targetPos;

	private Vector3 startPos;  // projectile's starting position

	private Vector3 nextPos;  // projectile's next position

	public GameObject Targetobj;

	[Tooltip("Horizontal speed, in units/sec")]
	public float speed = 10;

	[Tooltip("How high the arc should be, in units")]
	public float arcHeight = 1;

    // Use this for initialization
    void Start () {
	  startPos = transform.position;
	}
	
	// Update is called once per frame
	void Update () {

		// Compute the x, y and z positions first.

		// Z Position Exists
		var nextZ = startPos.z; 
		var newZ = targetPos.z;
		var diffZ = newZ - nextZ;
		// Progress along the arc is measured on z, or on x for a shot along the x axis. x moves
		// separately at the same speed and may arrive at a different time.
		var z = Mathf.MoveTowards (transform.position.z, newZ, speed * Time.deltaTime);

		// X Position Exists
		var baseX = startPos.x; 
		var newX = targetPos.x;
		var x = Mathf.MoveTowards (transform.position.x, newX, speed * Time.deltaTime);

		var along = z;
		if (diffZ == 0) { along = x; nextZ = baseX; newZ = newX; diffZ = newX - baseX; }
		var baseY = Mathf.Lerp(startPos.y, targetPos.y, (along - nextZ) / diffZ);
		// This parabola is zero at both ends and equals arcHeight halfway. For d = 10, 5 × -5
		// divided by -25 gives 1 × arcHeight.
		var arc = arcHeight * (along - nextZ) * (along - newZ) / (-0.25f * diffZ * diffZ);
		var nextY = baseY + arc;

		// Move object
		nextPos = new Vector3(x, nextY, z);

		// Rotate to face the next position, and then move there
		 transform.rotation = LookAt2D((Vector2)nextPos - (Vector2)transform.position );
		transform.position = nextPos;

        Debug.Log("Existst...");
	}

	void Arrived() {
	}

	static Quaternion LookAt2D(Vector2 forward) {
		// Rotates only about z, taking the x-y direction of travel.
		return Quaternion.Euler (0, 0, Mathf.Atan2 (forward.y, forward.x) * Mathf.Rad2Deg);
	}
}
