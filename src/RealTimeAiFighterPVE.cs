/*
 * Runs a computer-controlled fighter each frame. While it is alive and not dizzy, it counts down
 * an attack period and fills a power bar. A full bar queues a big shot, and a countdown below zero
 * queues a normal attack. Both paths set isCanAttack, and OnAttackLanch consumes that flag to play
 * and remove the first queued attack.
 */
using UnityEngine;
using Spine;

public class RealTimeAiFighterPVE : RealTimeAiFighter
{
    //特殊攻击技相关
    #region 
    public override void Update()
    {

        // Checks run in order: a dead fighter stops everything, then dizziness skips the frame,
        // then the live flag is read again.
        if (!this.isLive)
            return;
        CheckDizzPoison();
        if (IsOnDizz())
            return;

        if (!isLive)
            return;
        attackPeroidCountDown -= Time.deltaTime;
        powerBar.ChangeValue(powerBarSpeed * Time.deltaTime);

        if (powerBar.valueCurr >= powerBar.valueMax)
        {
            AddAttackBigShot(fighterInfo.attack2);   
            isCanAttack = true;
            attackPeroidCountDown = attackPeroid;
        }
        // If the bar filled in this same frame, the countdown was just reset, so the normal attack
        // waits a full period.
        if (attackPeroidCountDown < 0)
        {
            attackPeroidCountDown = attackPeroid;
            MakeAttack(fighterInfo.attack1);
            isCanAttack = true;
        }
        InBaseUpdate();
    }


    #endregion

    //AI相关
    #region

    public override bool OnAttackLanch(Spine.AnimationState state)
    {
        if (attackStack.Count > 0 && isCanAttack == true)
        {
            this.Attack(attackStack[0].attackName);
            currAttackSruct = attackStack[0];
            attackStack.RemoveAt(0); //读取并删除
            isCanAttack = false;
            return true;
        }
        return false;
    }
    #endregion

}
