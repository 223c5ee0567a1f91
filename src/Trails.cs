/*
 * Starts and stops a single Trail, the one-trail form of MultiTrails.
 */
using UnityEngine;
using PigeonCoopToolkit.Effects.Trails;

public class Trails : MonoBehaviour
{
    public Trail trail;

    public void TrailEmit()
    {
        trail.Emit = true;
    }

    public void TrailStopEmit()
    {
        trail.Emit = false;
    }

}
