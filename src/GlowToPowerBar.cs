using UnityEngine;

/// <summary>
/// When the glow arrives, it adds value to bar instead of raising OnGlowMoveOver, and any exception
/// is dropped.
/// </summary>
public class GlowToPowerBar : GlowBase
{
    public float value;
    public PowerBar bar;

    protected override void OnMoveOver()
    {
        try
        {
            bar.ChangeValue(value);
        }
        catch { }
    }
}
