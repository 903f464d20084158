/*
 * A health bar that turns green when poisoned, after a zero-change ChangeValue call, and turns
 * back to white in RemovePoison.
 */
using UnityEngine;

public class HpBar : Bar
{
    public override void ChangeValue(float valueChange)
    {
        base.ChangeValue(valueChange);
    }

    public void AddPoison()
    {
        ChangeValue(0);
        bar.color = Color.green;
    }
    public void RemovePoison()
    {
        bar.color = Color.white;
    }
}
