/*
 * Moves an object along a computed parabola and spawns pooled missiles along the way. On enable it
 * waits 0.15 s and builds the path between the objects one and two. 1.5 s after that, it places
 * one missile from pool index 3 at each launch point and hands each missile Targetobj. Update then
 * steps through the path points, and after the last one it stops and calls Airstrike to reset
 * positions. The same path is drawn as editor gizmos.
 */
using UnityEngine;
using UnityEngine.UI;

public class parable : MonoBehaviour {

    public float ANIMATION_DURATION = 2.0f; 
    public float FRAMES_PER_SECOND = 30;
    public float speed = 150f;
    public float Heightvalue = -500f;

    public GameObject one;
    public GameObject two;
    public int pointcount;
 
    public Vector3[] Path;
    public GameObject [] Missilepoints;
    public GameObject Targetobj;
    public GameObject Missleobject;
    
    void OnEnable()
    {
        // A negative index keeps Update idle until CheckPath has built a path.
        pointcount = -1;
        Invoke("CheckPath", 0.15f);
    }

    void CheckPath()
    {
        pointcount = 0;
        Path = parabolicMovement(one.transform.position, two.transform.position);
        Invoke("Firemissiles", 1.5f);
    }
    void Update()
    {
        if(pointcount < 0)
        {
            return;
        }
       transform.position = Vector3.MoveTowards(transform.position, Path[pointcount], speed * Time.deltaTime);
       // The turn limit is speed times deltaTime in radians. For example, 150 × 1/60 = 2.5
       // radians, so the nose points at the next path point almost at once.
       transform.forward = Vector3.RotateTowards(transform.forward, Path[pointcount] - transform.position, speed * Time.deltaTime, 0.0f);
        float distance = Vector3.Distance(transform.position, Path[pointcount]);
        if (distance < 0.5f)
        {
            // Reaching the last point takes pointcount to Path.Length, which ends the flight and
            // resets the craft.
            if(pointcount < Path.Length )
             pointcount++;

            if(pointcount == Path.Length)
            {
                pointcount = -1;
                if (Airstrike.Obj)
                {
                    Airstrike.Obj.Resetpositions();
                }
            }
        }
       
    }
    void Firemissiles()
    {
        for (int i = 0; i < Missilepoints.Length; i++)
        {
            Missleobject = Poolmanager.Obj.GetPoolobject(3);
            if (Missleobject != null)
            {
                Missleobject.transform.position = Missilepoints[i].transform.position;
                Missleobject.transform.rotation = Missilepoints[i].transform.rotation;
                if (Missleobject.GetComponent<MissileStrikescript>())
                {
                    Missleobject.GetComponent<MissileStrikescript>().Targetobject = Targetobj;
                }
            }
        }
    }

    void OnDrawGizmos()
    {
        if (one != null && two != null)
        {
            Gizmos.color = Color.yellow;
            Vector3[] path = parabolicMovement(one.transform.position, two.transform.position);
            foreach (Vector3 point in path)
            {
                Gizmos.DrawSphere(point, 10f);
            }
        }
    }

    public Vector3[] parabolicMovement(Vector3 startingPos, Vector3 arrivingPos)
    {
        // With the defaults, 2.0 s × 30 gives 60 points. The first point is one step past the
        // start, and the last lands at about the arrival position.
        int totalFrames = (int)(ANIMATION_DURATION * FRAMES_PER_SECOND);
        Vector3[] path = new Vector3[totalFrames];
       
        Vector3 startingPosYZ = new Vector3(0, startingPos.y, startingPos.z);
        Vector3 arrivingPosYZ =  new Vector3(0, arrivingPos.y, arrivingPos.z);
        Vector3 centreOfTrajectory = new Vector3();
        Vector3 distanceFromTrajectory = new Vector3(0, Heightvalue, 0);
        // The peak sits over the midpoint in y and z, moved by Heightvalue. With the default −500
        // it lies below the midpoint, so the curve dips.
        centreOfTrajectory = (arrivingPosYZ - startingPosYZ) / 2 + distanceFromTrajectory;
        Vector3 peakPos = startingPosYZ + centreOfTrajectory;

        float x1 = startingPos.z;
        float y1 = startingPos.y;
       
        float x2 = arrivingPos.z;
        float y2 = arrivingPos.y;

        float x3 = peakPos.z;
        float y3 = peakPos.y;

        // The coefficients solve for the parabola through three (z, y) points. If start and end
        // share a z, num is 0 and A, B and C come out infinite or NaN.
        float num = (x1 - x2) * (x1 - x3) * (x2 - x3);
       
        float incrementZ = (arrivingPos.z - startingPos.z) / totalFrames;
        // The height comes from the parabola in z, and x is interpolated linearly.
        float incrementX = (arrivingPos.x - startingPos.x) / totalFrames;
            
        // Example: start (z 0, y 100), end (z 200, y 100) and peak (z 100, y −400) give num
        // 2,000,000, A = 0.05, B = −10 and C = 100. That makes y = 0.05z² − 10z + 100, which is
        // −400 at z 100.
        float A = ((x3 * (y2 - y1)) + (x2 * (y1 - y3)) + (x1 * (y3 - y2))) / (num);
        float B = (float)((System.Math.Pow(x3, 2) * (y1 - y2)) + (System.Math.Pow(x2, 2) * (y3 - y1)) +
                         (System.Math.Pow(x1, 2) * (y2 - y3))) /
                         (num);
        float C = ((x2 * x3 * (x2 - x3) * y1) + (x3 * x1 * (x3 - x1) * y2) + (x1 * x2 * (x1 - x2) * y3)) / (num);

        float theZ = startingPos.z; 
        float theX = startingPos.x;
        for (int i = 0; i < totalFrames; ++i)
        {
            theZ += incrementZ;
            theX += incrementX;
            
            float theY = A * (theZ*theZ) + B*theZ + C;   // Y = A(Z ^ 2) + BZ + C
            path[i] = new Vector3(theX, theY, theZ);
        }
        return path;
    }
}
