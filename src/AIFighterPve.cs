/*
 * On each Excute call, an active fighter attacks once: a big shot using attack2 when power is
 * full, otherwise a normal attack using attack1.
 */
using UnityEngine;


/// <summary>
/// PVE的战斗AI 怪物可以配置AI
/// </summary>
public class AIFighterPve : AIFighter
{

    public AIFighterPve():base()
    {

    }
    public override void Excute()
    {
        if (!IsActive())//待机不行动
        {
            return;
        }

        // A bar value above its max also counts as full.
        if (powerBar.valueCurr >= powerBar.valueMax)//绝招
        {
            float amount = fighterInfo.attack2;
            AddAttackBigShot(amount);
        }
        else
        {
            float amount = fighterInfo.attack1;
            AddAttackNormal(amount);
        }
    }
}
