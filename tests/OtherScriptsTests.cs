// Job 22: the scripts no scene flow reaches, each run on objects built for its test.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class OtherScriptsTests
{
    /// <summary>
    /// Each test builds a fresh scene. Reset clears earlier state, and the build action runs when
    /// the scene loads. The objects the action assigns to the test's locals are then read by the
    /// asserts.
    /// </summary>
    static void Scene(System.Action build)
    {
        Engine.Reset();
        Engine.AddScene("Job22", build);
        Engine.Load("Job22");
    }

    static GameObject Make(string name, float x = 0, float y = 0, float z = 0)
    {
        var go = new GameObject(name);
        go.transform.position = new Vector3(x, y, z);
        return go;
    }

    /// <summary>
    /// Compares vectors by distance, so small per-frame drift within the tolerance (0.01 by
    /// default) still passes.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.01f) =>
        Assert.True(Vector3.Distance(expected, actual) < tolerance, $"{actual} not near {expected}");

    /// <summary>
    /// Passes when the transform's forward axis is within half a degree of the direction to the
    /// point.
    /// </summary>
    static void Aims(Transform eye, Vector3 at) => Assert.InRange(Vector3.Angle(eye.forward, at - eye.position), 0f, 0.5f);

    [Fact]
    public void MouseOrbitDragHoldsPitchAtLimit()
    {
        // isRotatenow is static, so it is reset before the scene is built to keep another test's
        // state out of this one.
        MouseOrbitImproved.isRotatenow = false;
        GameObject target = null;
        MouseOrbitImproved orbit = null;
        Scene(() =>
        {
            target = Make("Target", 0, 5, 0);
            orbit = Make("Camera", 0, 5, -20).AddComponent<MouseOrbitImproved>();
            orbit.target = target.transform;
            orbit.Lookobj = target;
        });
        // A touch begins; after 0.05 s it moves with a downward delta of 40 for 3 s. The pitch y
        // is expected to stop at its 65 degree limit rather than keep growing.
        Input.touches = new[] { new Touch { phase = TouchPhase.Began } };
        Engine.Run(0.05f);
        Input.touches = new[] { new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(0, -40) } };
        Engine.Run(3);
        // The start distance from (0,5,-20) to (0,5,0) is 20 and is kept. At 65 degrees the height
        // is 5 + 20·sin 65° ≈ 5 + 18.13 = 23.13.
        Assert.Equal(65, orbit.y, 0.001);
        Assert.Equal(20, Vector3.Distance(orbit.transform.position, target.transform.position), 0.05);
        Assert.Equal(5 + 20 * Mathf.Sin(65 * Mathf.Deg2Rad), orbit.transform.position.y, 0.05);
        Aims(orbit.transform, target.transform.position);
    }

    [Fact]
    public void OrbitmovementKeepsRadiusFromTarget()
    {
        GameObject target = null;
        Orbitmovement orbit = null;
        Scene(() =>
        {
            target = Make("Target", 0, 10, 0);
            orbit = Make("Orbit").AddComponent<Orbitmovement>();
            orbit.Targetobj = target;
            orbit.Radius = 8;
            orbit.Cameraobj = Make("Cam").transform;
            orbit.Cameraobj.parent = orbit.transform;
        });
        // Vertical input is held for 0.2 s, then released for 0.2 s, so the check also shows the
        // angle holds once input stops.
        Input.axes["Vertical"] = 1;
        Engine.Run(0.2f);
        Input.axes["Vertical"] = 0;
        Engine.Run(0.2f);
        Assert.Equal(1.5, orbit._angle, 0.01);
        // At angle 1.5 and radius 8 around (0,10,0): y = 10 − 8·cos 1.5 ≈ 10 − 0.57 = 9.43 and z =
        // −8·sin 1.5 ≈ −7.98.
        Near(new Vector3(0, 10 - 8 * Mathf.Cos(1.5f), -8 * Mathf.Sin(1.5f)), orbit.transform.position);
        Assert.Equal(8, Vector3.Distance(orbit.transform.position, target.transform.position), 0.01);
        Aims(orbit.Cameraobj, target.transform.position);
        Input.axes["Horizontal"] = 1;
        Engine.Run(0.2f);
        Input.axes["Horizontal"] = 0;
        Engine.Run(0.2f);
        // Horizontal input swings the orbit sideways, so x is expected at about −7.98, the size of
        // the former z offset.
        Assert.Equal(-8 * Mathf.Sin(1.5f), orbit.transform.position.x, 0.05);
    }

    [Fact]
    public void DummyscriptTiltOrbitHeldInLimits()
    {
        Dummyscript dummy = null;
        Scene(() =>
        {
            dummy = Make("Dummy", 1, 2, 3).AddComponent<Dummyscript>();
            dummy.Radius = 10;
            dummy.RotateSpeed = 10;
            dummy.Camobj = Make("Cam").AddComponent<Camera>();
            // The dummy is its own target, so the expected positions are measured from where it
            // started.
            dummy.Targetobj = dummy.gameObject;
        });
        var start = dummy.transform.position;
        // Tilt is held past the limit in each direction for a second. The expected angles of 3 and
        // 0.5 radians are the clamps, giving an offset of 10·(0, cos θ, sin θ).
        Input.acceleration = new Vector3(0, -1, 1);
        Engine.Run(1);
        // For θ = 3, cos ≈ −0.990 and sin ≈ 0.141, so the dummy ends near (1, −7.90, 4.41).
        Near(start + new Vector3(0, Mathf.Cos(3), Mathf.Sin(3)) * 10, dummy.transform.position);
        Input.acceleration = new Vector3(0, 1, -1);
        Engine.Run(1);
        // For θ = 0.5, cos ≈ 0.878 and sin ≈ 0.479, so the offset from the start is about (0,
        // 8.78, 4.79).
        Near(start + new Vector3(0, Mathf.Cos(0.5f), Mathf.Sin(0.5f)) * 10, dummy.transform.position);
    }

    [Fact]
    public void ProjectileArcsToTargetPos()
    {
        Projectile shell = null, alongx = null;
        Scene(() =>
        {
            shell = Make("Shell").AddComponent<Projectile>();
            shell.targetPos = new Vector3(10, 2, 20);
            shell.arcHeight = 5;
            alongx = Make("Alongx", 0, 0, 5).AddComponent<Projectile>();
            alongx.targetPos = new Vector3(20, 2, 5);
            alongx.arcHeight = 5;
        });
        Engine.Run(1);
        // After 1 s both shells are halfway along their main axis (z for the shell, x for alongx)
        // and 6 units up. That is 1 for the straight-line height halfway from 0 to 2, plus the
        // arcHeight of 5.
        Near(new Vector3(10, 1 + 5, 10), shell.transform.position, 0.05f);
        Near(new Vector3(10, 1 + 5, 5), alongx.transform.position, 0.05f);
        // At 2.5 s in total both shells are expected to sit at their targets.
        Engine.Run(1.5f);
        Near(new Vector3(10, 2, 20), shell.transform.position);
        Near(new Vector3(20, 2, 5), alongx.transform.position);
    }

    [Fact]
    public void GrenadeManagerHitsPointUnderCamera()
    {
        GrenadeManager thrower = null;
        GameObject grenade = null;
        Scene(() =>
        {
            // The box's top face is at y = 0 (centre −0.5, height 1), so the camera at height 10
            // looking at (0,0,10) sees the ground at that point.
            Make("Ground", 0, -0.5f, 0).AddComponent<BoxCollider>().size = new Vector3(100, 1, 100);
            var cam = Make("Main", 0, 10, 0);
            cam.tag = "MainCamera";
            cam.AddComponent<Camera>();
            cam.transform.LookAt(new Vector3(0, 0, 10));
            thrower = Make("Thrower", 0, 2, 0).AddComponent<GrenadeManager>();
            thrower.RangeValue = 50;
            thrower.CloneGrenadeObj = grenade = Make("Grenade", 0, 2, 0);
            grenade.transform.parent = thrower.transform;
        });
        Engine.Run(1);
        // After pressing F and 3 s of running, Target is expected to be the point under the
        // camera. The grenade must be unparented and lie within 0.2 of that point.
        Engine.Press(KeyCode.F);
        Engine.Run(3);
        Near(new Vector3(0, 0, 10), thrower.Target);
        Assert.Null(grenade.transform.parent);
        Near(new Vector3(0, 0, 10), grenade.transform.position, 0.2f);
    }

    [Fact]
    public void GrenadegroupTakesBackOnDisable()
    {
        GameObject group = null, a = null, b = null;
        Scene(() =>
        {
            group = Make("Group", 5, 1, 0);
            // Both children start away from the group, one 30 units off. They must return as its
            // children with zero local offset.
            group.AddComponent<Grenadegroup>().Allobjects = new[] { a = Make("A", -3, 0, 7), b = Make("B", 0, 0, 30) };
        });
        // Disabling the group is the only trigger; the 0.1 s run lets the engine process it before
        // the checks.
        group.SetActive(false);
        Engine.Run(0.1f);
        foreach (var o in new[] { a, b })
        {
            Assert.Same(group.transform, o.transform.parent);
            Near(Vector3.zero, o.transform.localPosition, 1e-4f);
        }
    }

    [Fact]
    public void CanvashandlerPartsFollowActiveState()
    {
        GameObject ui = null;
        Scene(() =>
        {
            ui = Make("Canvas");
            ui.AddComponent<Canvas>().enabled = false;
            ui.AddComponent<GraphicRaycaster>().enabled = false;
            ui.AddComponent<CanvasScaler>().enabled = false;
            ui.AddComponent<Canvashandler>();
        });
        // All three components start disabled, so the first step checks enabling. The off and on
        // steps then check both directions and a second enable.
        foreach (bool on in new[] { true, false, true })
        {
            ui.SetActive(on);
            Engine.Run(0.1f);
            Assert.Equal(new[] { on, on, on }, new[] { ui.GetComponent<Canvas>().enabled, ui.GetComponent<GraphicRaycaster>().enabled, ui.GetComponent<CanvasScaler>().enabled });
        }
    }

    [Fact]
    public void DisableitHidesAfterTimedelay()
    {
        GameObject flash = null;
        Scene(() => { flash = Make("Flash"); flash.AddComponent<Disableit>().Timedelay = 0.5f; });
        // Two rounds check that the timer restarts on each activation: the flash is still visible
        // at 0.4 s and hidden at 0.6 s, past the 0.5 delay.
        for (int i = 0; i < 2; i++)
        {
            flash.SetActive(true);
            Engine.Run(0.4f);
            Assert.True(flash.activeSelf);
            Engine.Run(0.2f);
            Assert.False(flash.activeSelf);
        }
    }
}
