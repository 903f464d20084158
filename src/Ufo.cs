/*
 * Plays a Spine UFO that flies in, fires one glow at each target star, counts hits on a two-digit
 * board and flies off. Animation events drive it: appear's show places the board, appear's end
 * loops idle and calls Shoot, and disappear's show and end destroy the board and then the whole
 * object. Each glow's arrival calls OnGlowMoveOver, which removes or marks the star and starts
 * disappear after the last one. Update keeps goNum and the gun following the board and shoot
 * bones.
 */
using LitJson;
using Spine;
using System.Collections.Generic;
using UnityEngine;

public class Ufo : UpLayerAnimation
{

    public float shootDelay = 0.1f;
    public float flyTime = 1f;
    //收集到的目标星
    public List<Star> starTargets;
    public delegate void EventHandle();
    public event EventHandle OnOverEvent;

    //最后一枪打掉所有，如果没有，打完最后一枪还要维持标记
    public bool isLastShot = true;
    //数字的精灵
    public List<tk2dSprite> numSpList;
    //激光枪口
    private GameObject gun;

    private float realZ = -260;

    public GameObject goNum;

    //光球列表
    private List<GlowBase> glows;

    private int number = 0;

    public SkeletonAnimation ska;

    private Vector3 v3BoardBonePos;
    private Vector3 v3BoardBoneRot;
    private Vector3 v3ShootBonePos;
    private Vector3 v3ShootBoneRot;

    private Bone boneBoardData;
    private Bone boneShootData;
    
    // Use this for initialization
    void Start()
    {
        // Parks the number far along z until appear's show event places it on the board bone.
        goNum.transform.position = new Vector3(0, 0, -100000);

        this.v3BoardBonePos = Vector3.zero;
        this.v3BoardBonePos.z = realZ;
        this.v3BoardBoneRot = Vector3.zero;

        this.v3ShootBonePos = Vector3.zero;
        this.v3ShootBonePos.z = realZ;
        this.v3ShootBoneRot = Vector3.zero;

        this.ska.state.Event += new AnimationState.EventDelegate(OnAnimationEvent);
        
        this.glows = new List<GlowBase>();

        // The board starts at the target count and drops by one for each glow that reaches a live
        // star.
        this.number = this.starTargets.Count;

        this.SetNumber(number);
    }

    // Update is called once per frame
    void Update()
    {
        // Bones are looked up per event, but their world x, y and rotation are read every frame so
        // the number and gun follow the animation at z realZ.
        if (this.boneBoardData!=null)
        {
            v3BoardBonePos.x = this.boneBoardData.worldX;
            v3BoardBonePos.y = this.boneBoardData.worldY;
            this.v3BoardBoneRot.z = this.boneBoardData.worldRotation;
            goNum.transform.position = this.v3BoardBonePos;
            goNum.transform.localEulerAngles = this.v3BoardBoneRot;
        }

        if (this.boneShootData!=null&&this.gun!=null)
        {
            v3ShootBonePos.x = this.boneShootData.worldX;
            v3ShootBonePos.y = this.boneShootData.worldY;
            this.v3ShootBoneRot.z = this.boneShootData.worldRotation;
            gun.transform.position = this.v3ShootBonePos;
            gun.transform.localEulerAngles = this.v3ShootBoneRot;
        }
    }

    public void OnAnimationEvent(AnimationState state, int trackIndex, Spine.Event e)
    {
        // Matches the state's and the event's string forms against animation and event names.
        if (state.ToString() == "appear")
        {
            if (e.ToString() == "show")
            {
                this.boneBoardData = this.ska.skeleton.bones.Find(d => d.data.name == "board");
                goNum.transform.position = new Vector3(this.boneBoardData.worldX, boneBoardData.worldY, realZ);
            }
            else if (e.ToString() == "end")
            {
                this.ChangeAnimation("idle",true);
                this.boneBoardData = this.ska.skeleton.bones.Find(d => d.data.name == "board");
                goNum.transform.position = new Vector3(this.boneBoardData.worldX, boneBoardData.worldY, realZ);
                this.Shoot();
            }
        }
        if (state.ToString() == "disappear")
        {
            if (e.ToString() == "show")
            {
                this.boneBoardData =null;
                Destroy(this.goNum);
            }
            else if (e.ToString() == "end")
            {
                this.ska.state.Event -= new AnimationState.EventDelegate(OnAnimationEvent);
                Destroy(base.gameObject);
            }
        }
    }

    private void ChangeAnimation(string animationName, bool loop = false)
    {
        try
        {
            // The handler is detached before Reset and attached to ska.state afterwards, so it is
            // registered once on the state that exists after the reset; any exception is
            // swallowed.
            this.ska.state.Event -= new AnimationState.EventDelegate(OnAnimationEvent);
            this.ska.AnimationName = animationName;
            this.ska.loop = loop;
            this.ska.Reset();
            this.ska.state.Event += new AnimationState.EventDelegate(OnAnimationEvent);
        }
        catch
        {

        }
    }

    public void ReduceNumber(int value)
    {
        // Adds value (OnGlowMoveOver passes -1); the stored count is unclamped, but the board
        // shows 0..99.
        this.number += value;
        this.SetNumber(this.number);
    }

    public void SetNumber(int num)
    {
        SetNumber(num, this.numSpList);
    }

    private void SetNumber(int num, List<tk2dSprite> numSps)
    {
        if (num < 0)
        {
            num = 0;
        }
        else if (num > 99)
        {
            num = 99;
        }

        int tens = num / 10;
        int ones = num % 10;

        string tempSpriteName = string.Empty;
        tempSpriteName = numSps[0].CurrentSprite.name;
        tempSpriteName = tempSpriteName.Substring(0, tempSpriteName.Length - 1) + tens.ToString();
        numSps[0].SetSprite(tempSpriteName);

        tempSpriteName = numSps[1].CurrentSprite.name;
        tempSpriteName = tempSpriteName.Substring(0, tempSpriteName.Length - 1) + ones.ToString();
        numSps[1].SetSprite(tempSpriteName);
    }

    private void Shoot()
    {
        this.boneShootData = this.ska.skeleton.bones.Find(d => d.data.name == "shoot");

        // The gun is an empty object at the shoot bone and is the spawn point for every glow;
        // Update then keeps it on the bone.
        gun = new GameObject();
        this.gun.transform.position = new Vector3(this.boneShootData.worldX,this.boneShootData.worldY,realZ);

        // One glowBase is spawned per target, each given moveTime 0.5, flying from the gun to its
        // star and reporting back through OnGlowMoveOver.
        for (int i = 0; i < starTargets.Count; i++)
        {
            GameObject glowObj = null;
            GameTool.LoadPrefabAsGameObject(ref glowObj,"glowBase",null);
            GlowBase gb = glowObj.GetComponent<GlowBase>();
            gb.transform.position = gun.transform.position;
            gb.targetStar = starTargets[i];
            gb.moveTime = 0.5f;
            gb.OnGlowMoveOver += OnGlowMoveOver;
            this.glows.Add(gb);
        }
    }

    private void OnGlowMoveOver(GlowBase glow)
    {
        this.glows.Remove(glow);
        // A star destroyed in the meantime tests false, so it is neither scored nor counted.
        if (glow.targetStar)
        {
            // With isLastShot the stage cell is cleared before the star is removed, then 300
            // points are added and the stage is told to fill gaps; otherwise the star is only
            // marked.
            if (this.isLastShot)
            {
                //设置星星为null，加分
                this.stage.stars[glow.targetStar.row][glow.targetStar.col] = null;
                //强制直接移除星星
                glow.targetStar.ForceRemoveByGlow();
                this.stage.AddScore(300);
                this.stage.needFillVacancies = true;
            }
            else
            {
                glow.targetStar.Mark();
            }

            //数量-1
            this.ReduceNumber(-1);
        }
        // The last glow to arrive raises OnOverEvent and starts disappear, placing the board once
        // more.
        if (this.glows.Count <= 0)
        {
            if (this.OnOverEvent != null)
            {
                OnOverEvent();
            }
            ChangeAnimation("disappear");
            this.boneBoardData = this.ska.skeleton.bones.Find(d => d.data.name == "board");
            goNum.transform.position = new Vector3(this.boneBoardData.worldX, boneBoardData.worldY, realZ);
        }
    }
}
