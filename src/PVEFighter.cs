/*
 * Drives a Spine-animated fighter in the chest stage by queuing attack animations and reacting to
 * the animation's own events. The attack methods only append attackStruct entries. Each "end"
 * event then plays and removes the oldest entry, or falls back to the looping "adle" animation
 * when the queue is empty. The "damage" and "finalDamage" events are passed on to the PVETarget as
 * Hurt and Open, and "shake" shakes the main camera. Start reads stage.TARGET, so stage must be
 * assigned before Start runs, and every event is ignored outside the Gaming phase.
 */
using System.Collections.Generic;
using System.Timers;
using UnityEngine;

public class PVEFighter : MonoBehaviour
{
    public SkeletonAnimation self;
    protected Fighter fighter;
    /// <summary>
    /// Index 0 is always the next attack to play; Attack reads it before OnAnimationEvent removes
    /// it.
    /// </summary>
    List<attackStruct> attackStructList;
    attackStruct currentAttackStruct;

    public StageStepTime stage;

    public PVETarget target;

    GameObject goRwPos;

    int motionWeapon = -131;
    int motionTool = -130;

    void Start()
    {
        attackStructList = new List<attackStruct>();
        self = GetComponent<SkeletonAnimation>();
        self.state.Event += OnAnimationEvent;

        // rwPos is looked up by name, so an object with that name must exist in the scene when
        // Start runs for MakeWeaponAttack to have a start point.
        goRwPos = GameObject.Find("rwPos");

        target = stage.TARGET;
    }

    public void AddAttackNormal(float time)
    {
        // Random.Range with int bounds excludes the upper bound, so randAttack is 1 to 5 and
        // soundCount is never 0.
        var randAttack = Random.Range(1, 6);
        var soundCount = 0;
        switch (randAttack)
        {
            case 1:
            case 2:
            case 4:
                soundCount = 1;
                break;
            case 3:
                soundCount = 2;
                break;
            case 5:
                soundCount = 4;
                break;
        }
        // Example: time 2 with attack 5 gives 4 sounds and 0.5 per sound; attack 3 gives 2 sounds
        // and 1.0 per sound.
        var timePerSound = time/soundCount;
        var attackName = "attack0" + randAttack;

        var info = new attackStruct(attackName, timePerSound, 0);
        attackStructList.Add(info);
    }

    public void AttackNormal(int attackType = -1)
    {
        var randAttack = attackType;
        if (randAttack < 0) {
            randAttack = Random.Range(1, 6);
        }

        randAttack = 4;
        var attackName = "attack0" + randAttack;

        var info = new attackStruct(attackName, 0, 0);
        attackStructList.Add(info);
    }

    public void MakeWeaponAttack()
    {
        GameObject goWeapon = null;
        GameTool.LoadPrefabAsGameObject(ref goWeapon, gameObject.name.ToString() + "Weapon", null);
        // The offset is added to rwPos's own position, so the start z is rwPos's z plus the
        // target's z minus 30.
        goWeapon.transform.position = goRwPos.transform.position + new Vector3(0.0f, 0.0f, target.transform.position.z - 30.0f);

        WeaponItemFly weaponItemFly = goWeapon.AddComponent<WeaponItemFly>();
        weaponItemFly.pveTarget = target;
        weaponItemFly.flyTime = 0.8f;
        // The weapon flies for 0.8 seconds to a point 30 above the target and 30 lower in z.
        weaponItemFly.v3Target = new Vector3(0.0f, 30.0f, -30.0f) + target.transform.position;
        weaponItemFly.reSetTargetPosition = true;
    }

    public void BigShot()
    {
        var attackName = "attack06";
        var info = new attackStruct(attackName, 0, 0);
        attackStructList.Add(info);
    }

    public void OnAnimationEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        if (!IsActive())
            return;
        if (e.ToString() == "shake")
        {
            iTween.ShakePosition(Camera.main.camera.gameObject,new Vector3(15,15,0),1);
        }
        else if (e.ToString() == "end")
        {
            // Attack must run before RemoveAt(0) because it reads entry 0, so each "end" plays the
            // oldest queued attack exactly when it leaves the queue.
            if (attackStructList.Count > 0)
            {
                Attack();
                attackStructList.RemoveAt(0);
            }
            else
            {
                // Idle is restarted only when the state's text is not "adle", so an idle that is
                // already playing is not reset by its own end events.
                if (state.ToString() != "adle")
                {
                    ChangeAnimation("adle", true);
                }
            }
        }
        else if (e.ToString() == "damage")
        {
            target.Hurt();
        }
        else if(e.ToString() == "finalDamage") {
            target.Open();
        }
    }

    void Attack()
    {
        ChangeAnimation(attackStructList[0].attackName);
        AddSound(attackStructList[0].attackName);
    }

    void ChangeAnimation(string animationName, bool loop = false)
    {
        // The handler is removed before Reset and added again after it, so it ends up attached
        // once to the state object that self.state holds after the reset.
        self.state.Event -= OnAnimationEvent;
        self.AnimationName = animationName;
        self.loop = loop;
        self.Reset();
        self.state.Event += OnAnimationEvent;
    }


    protected bool IsActive()
    {
        return stage.currPhase == GamePhase.Gaming;
    }

    void AddSound(string attackname)
    {
        var sName = gameObject.name;
        // ken shares ryu's sound files, so attack04 for ken plays "ryu/ryu_attack04".
        if (sName == "ken")
            sName = "ryu";
        GameObject go = null;
        GameTool.LoadPrefabAsGameObject(ref go, "soundPlay", null);
        AudioPlay audioPlay = go.GetComponent<AudioPlay>();
        audioPlay.soundFile = sName + "/" + sName + "_" + attackname;
        audioPlay.loop = false;
    }
}
