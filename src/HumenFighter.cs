/*
 * Passes normal and big-shot attack values straight to the Fighter base methods.
 */
using UnityEngine;

public class HumenFighter : Fighter
{
    public void AttackNormal(float v)
    {
        AddAttackNormal(v);
    }
    public void BigShot(float v)
    {
        AddAttackBigShot(v);
    }
}
