// Stand-in for the asset-store tween scripts (TweenPosition, TweenScale, TweenRotation), written from the
// scripts' calls: a tween plays its position 0 -> 1 over duration in unscaled time while it is enabled
// and turns itself off at the end; PlayReverse plays it back. TweenPosition moves the object.
using System;
using UnityEngine;

public class Tween : MonoBehaviour {
    public float duration = 1;
    public float position;
    int direction = 1;

    public void PlayForward()
    {
        direction = 1;
        enabled = true;
    }

    public void PlayReverse()
    {
        direction = -1;
        enabled = true;
    }

    void Update()
    {
        position = Math.Clamp(position + direction * Time.unscaledDeltaTime / duration, 0, 1);
        Apply();
        if (position == (direction > 0 ? 1 : 0))
            enabled = false;
    }

    protected virtual void Apply() { }
}

public class TweenPosition : Tween {
    public Vector3 from, to;

    protected override void Apply()
    {
        transform.position = new Vector3(from.x + (to.x - from.x) * position, from.y + (to.y - from.y) * position, from.z + (to.z - from.z) * position);
    }
}

public class TweenScale : Tween { }

public class TweenRotation : Tween { }
