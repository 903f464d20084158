/*
 * AI fighter that chooses by chance between a weapon attack and a normal attack each time
 * MakeAttack is called.
 */
using UnityEngine;

public class RealTimeAiFighter : Fighter
{

    public float aiLevel = 5f;
    public float attackPeroid = 5f;
    public float attackPeroidCountDown = 5f;
    public float powerBarSpeed = 333f;

    public void MakeAttack(float value)
    {
        // Range(1, 100) yields 1 to 99: values 1 to 69 make a weapon attack and 70 to 99 a normal
        // one.
        int randType = Random.Range(1, 100);
        if (randType < 70)
        {
            MakeWeaponAttack(value);
        }
        else
        {
            AddAttackNormal(value);
        }
        
    }



}
