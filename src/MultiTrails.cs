/*
 * Starts and stops a Trail and a SmokeTrail together, so both effects always switch in step.
 */
using UnityEngine;
using PigeonCoopToolkit.Effects.Trails;

public class MultiTrails : MonoBehaviour
{
    [Separator("Trails")]
    public SmokeTrail smokeTrail;
    public Trail trail;

    public void TrailEmit()
    {
        trail.Emit = true;
        smokeTrail.Emit = true;
    }

    public void TrailStopEmit()
    {
        trail.Emit = false;
        smokeTrail.Emit = false;
    }

}
