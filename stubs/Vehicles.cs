// Stand-in for the asset-store car controller and camera scripts. VehicleControl is a small working
// replacement written from its callers: speed in km/h, raised by MoveForward up to a top speed (higher
// with NOS), lowered by Brake, and coasting down after Idle. The cameras and the spline mover of the
// menu are empty behaviours: the scripts only turn them on and off.
using System;
using UnityEngine;

public class VehicleControl : MonoBehaviour {
    public float speed;
    const float topSpeed = 120, nosTopSpeed = 180;
    bool nos;
    float drag;

    public void MoveForward()
    {
        drag = 0;
        float top = nos ? nosTopSpeed : topSpeed;
        if (speed < top)
            speed = Math.Min(top, speed + 40 * Time.deltaTime);
    }

    public void Brake() { drag = 60; }
    public void Idle() { drag = 10; }
    public void NOS() { nos = true; }
    public void NOSOff() { nos = false; }

    void Update()
    {
        speed = Math.Max(0, speed - drag * Time.deltaTime);
    }
}

public class VehicleCamera : MonoBehaviour { }

public class SmoothFollow : MonoBehaviour { }

namespace SWS
{
    public class splineMove : MonoBehaviour { }
}
