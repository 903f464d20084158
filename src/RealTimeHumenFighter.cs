/*
 * Drives the player-controlled fighter. WeaponAttack and AttackNormal queue an attack and set
 * isCanAttack, which OnAttackLanch consumes to play the first queued attack. BigShot instead plays
 * and removes its queued entry at once, then clears the stage's shake object and vibrates. All
 * three do nothing while the fighter is dead or dizzy. Relive restores full hp, clears dizziness
 * and poison, and spawns a relive marker.
 */
using UnityEngine;
using Spine;
public class RealTimeHumenFighter : Fighter
{
    public void WeaponAttack(float value)//受到的攻击
    {
        if (!this.isLive)
            return;

        if (IsOnDizz())
            return;

        MakeWeaponAttack(value);
        isCanAttack = true;
    }
    
    public void AttackNormal(float value)//受到的攻击
    {
        if (!this.isLive)
            return;

        if (IsOnDizz())
            return;

        AddAttackNormal(value);
        isCanAttack = true;
    }


    public void BigShot(float bigShotValue)//英雄的大招
    {
        if (!this.isLive)
            return;

        if (IsOnDizz())
            return;
        {
            AddAttackBigShot(bigShotValue);
            // Plays and removes the first queued entry immediately, without checking isCanAttack.
            Attack(attackStack[0].attackName);
            currAttackSruct = attackStack[0];
            attackStack.RemoveAt(0); //读取并删除
            Destroy(stage.goShake);
            stage.goShake = null;
            Handheld.Vibrate();

        }
    }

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

    public void Relive()
    {
        this.ChangeAnimation("adle", true);
        this.isWin = false;
        ChangeAnimation("adle", true);
        
        AddHp(hpBar.valueMax, true);
        RemoveDizz();
        RemovePosison();
        isLive = true;

        GameObject reliveFlagPrefab=null;
        GameTool.LoadPrefabAsGameObject(ref reliveFlagPrefab, "relive");
        reliveFlagPrefab.transform.position = transform.position + new Vector3(0,0,3);

    }


    /// <summary>
    /// Runs no countdown or power bar, unlike the AI fighters; attacks come only from the public
    /// calls.
    /// </summary>
    public override void Update()
    {
        CheckDizzPoison();
        InBaseUpdate();
    }


   

    public override void OnAttackOver()
    {
    }
}
