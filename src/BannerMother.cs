/*
 * Collects one stage's win and lose state from the score, step, timer, condition and star banners,
 * set up from StageCondition, where -1 marks a goal that is not used. Init enables or hides each
 * banner and subscribes to its callback. Each callback unsubscribes itself and sets a flag.
 * CheckLose and CheckWin read only those flags, together with the fighter and NPC flags set
 * through MyFighterDie and NpcDie.
 */
using UnityEngine;

public class BannerMother : MonoBehaviour
{
    //=====================================================
    //信息Ｆ 分数
    public BannerScore bScore;
    //信息Ｅ 步数
    public BannerStep bStep;
    //信息Ｇ 计时器
    public BannerTimer bTimer;
    //信息Ａ 特殊条件
    public BannerCondition bCondi;
    //信息Ｄ 星级
    public BannerStarLevel bStarLevel;
    //管理器
    public StageCondition stageCondi;
    //标签
    public Tk2dNumber5 tk2dGoalScore;
    //标识
    public bool isMyFighterDie;
    /// <summary>
    /// Win flags start true, so goals the stage lacks never block CheckWin; the Init steps set them
    /// false only for goals that exist.
    /// </summary>
    private bool isConditionMeet = true;
    private bool isTimeIsOver;
    private bool isStepIsOver;
    public bool isNpcDie = true;
    private bool isScorePassed = true;

    //-------------------
    //胜利条件中是否设置得分条件
    public bool isOnScoreCondi;
    //最终提示信息
    public LastTipType bLastTipType;

    //--------------------------------
    //初始化入口
    public void Init()
    {
        InitStarLevel();

        InitStep();
        InitTimer();
        InitScore();
        InitCondotion();

        CheckIsOnlyScoreContion();
    }
    //初始化
    private void InitStarLevel()
    {
        this.bStarLevel.levelScore = this.stageCondi.starscoreList;
    }

    //增加步数
    public void PlusStep(int p_step)
    {
        // Re-subscribes because OnStepIsOver removed itself when the steps ran out.
        this.bStep.SetNumber(p_step);
        this.isStepIsOver = false;
        this.bStep.OnStepIsOver += this.OnStepIsOver;
    }

    //增加时间
    public void PlusTime(int p_sec)
    {
        this.bTimer.SetTime(p_sec);
        this.isTimeIsOver = false;
        this.bTimer.OnTimeOver += this.OnTimeIsOver;
    }

    private void InitStep()
    {
        //如果有这个条件
        if (this.stageCondi.step > -1)
        {
            //设置步数相关
            this.bStep.SetNumber(this.stageCondi.step);
            //监听步数用光
            this.bStep.OnStepIsOver += this.OnStepIsOver;
            // Init runs step, timer, then condition setup, so the later tip type wins: Relive over
            // AddTime over AddStep.
            bLastTipType = LastTipType.AddStep;
        }
        //如果没有这个条件
        else
        {
            this.bStep.gameObject.SetActive(false);
            // Nulled so the step accessors below return early or 0 for stages without a step
            // limit.
            this.bStep = null;
        }
    }

    private void InitTimer()
    {
        //如果有这个条件
        if (this.stageCondi.second > -1)
        {
            //设置计时相关
            this.bTimer.SetTime(this.stageCondi.second);
            //监听计时结束
            this.bTimer.OnTimeOver += this.OnTimeIsOver;
            bLastTipType = LastTipType.AddTime;
        }
        //如果没有这个条件
        else
        {
            this.bTimer.gameObject.SetActive(false);
            this.bTimer = null;
        }
    }

    //恢复时钟
    public void ResumeTimer()
    {
        if (this.bTimer == null)
        {
            return;
        }
        this.bTimer.countDown.Resume();
    }

    //停止时钟
    public void PauseTimer()
    {
        if (this.bTimer == null)
        {
            return;
        }
        this.bTimer.countDown.Pause();
    }

    // 驱动 BannerStep 减步
    public void ReduceStep()
    {
        if (this.bStep == null)
        {
            return;
        }
        bStep.ReduceStep();
    }

    //驱动 BannerCondition
    public void PlusConditonCount(ConditionType p_condiType, int p_plusNum)
    {
        if (bCondi == null)
        {
            return;
        }
        bCondi.PlusCount(p_condiType, p_plusNum);
    }

    //返回分数
    public int GetScore()
    {
        if (bScore == null)
        {
            return 0;
        }
        return bScore.scoreCurr;
    }

    //返回步数
    public int GetCurrStep()
    {
        if (bStep == null)
        {
            return 0;
        }
        // numLimit is the remaining step count, which ReduceStep lowers.
        return bStep.numLimit;
    }

    //返回时间
    public int GetCurrTimeSec()
    {
        if (bTimer == null)
        {
            return 0;
        }
        return bTimer.totalSec;
    }

    //加分
    public void PlusScore(int p_plusScore)
    {
        if (this.bScore == null)
        {
            return;
        }
        this.bScore.PlusScore(p_plusScore);
        // Needs bStarLevel set; the stars are filled from the new total.
        this.bStarLevel.setScore(GetScore());
    }

    //玩家死亡
    public void MyFighterDie()
    {
        this.isMyFighterDie = true;
    }

    public void NpcDie()
    {
        this.isNpcDie = true;
    }

    //条件信息的初始化
    private void InitCondotion()
    {
        //找到第一个符合条件的条件
        ConditionType type = ConditionType.none;
        int number = 0;
        // Each later match overwrites the earlier one, so the last configured goal is used: with
        // ice 10 and iron 5, the goal is chain with 5.
        if (this.stageCondi.ice > -1)
        {
            type = ConditionType.ice;
            number = this.stageCondi.ice;
        }
        if (this.stageCondi.iron > -1)
        {
            type = ConditionType.chain;
            number = this.stageCondi.iron;
        }
        if (this.stageCondi.pickupBomb > -1)
        {
            type = ConditionType.fall;
            number = this.stageCondi.pickupBomb;
        }

        //如果有设置复活条件
        if (this.stageCondi.npcFighter != null)
        {
            this.isNpcDie = false;
            bLastTipType = LastTipType.Relive;
        }

        //如果存在得分条件，需要达到分数
        if (this.stageCondi.score > -1)
        {
            // Cleared here rather than in InitScore; BannerScore later raises OnScorePass to set
            // it back.
            isScorePassed = false;
        }

        //如果存在其他条件，使能其他条件
        if (type != ConditionType.none)
        {
            isConditionMeet = false;
            this.bCondi.type = type;
            this.bCondi.Init(type, number);
            this.bCondi.OnMeet += this.OnConditionMeet;
        }
        else
        {
            this.bCondi.gameObject.SetActive(false);
        }
    }

    //检视设置是否仅仅有得分设置
    private void CheckIsOnlyScoreContion()
    {
        // Needs a score above 0; a score goal of 0 is not treated as score-only.
        if (this.stageCondi.score > 0)
        {
            if (
            this.stageCondi.ice < 0 && this.stageCondi.iron < 0 && this.stageCondi.pickupBomb < 0 &&
            //复活
            this.stageCondi.npcFighter == null)
            {
                this.isOnScoreCondi = true;
            }
        }
    }

    //找到得分条件，初始化成功需要的分数
    private void InitScore()
    {
        if (this.stageCondi.score > -1)
        {
            if (this.tk2dGoalScore != null)
            {
                this.tk2dGoalScore.number = this.stageCondi.score;
            }

            // BannerScore checks scoreNeed each frame and raises OnScorePass once.
            this.bScore.scoreNeed = this.stageCondi.score;
            this.bScore.OnScorePass += this.OnScorePass;
        }
        else
        {
            if (this.tk2dGoalScore != null)
            {
                this.tk2dGoalScore.gameObject.SetActive(false);
            }
        }
    }

    //------------------------------
    private void Start() { }
    private void Update() { }

    //信息Ｆ 分数是否达标
    private void OnScorePass()
    {
        // Each handler removes itself first, so a banner that raises again cannot set the flag
        // twice.
        bScore.OnScorePass -= OnScorePass;
        isScorePassed = true;
    }

    //信息Ａ 特殊条件是否达成
    private void OnConditionMeet()
    {
        this.bCondi.OnMeet -= this.OnConditionMeet;
        this.isConditionMeet = true;
    }

    //信息Ｇ 计时器是否超时
    private void OnTimeIsOver()
    {
        this.bTimer.OnTimeOver -= this.OnTimeIsOver;
        this.isTimeIsOver = true;
    }

    //信息Ｅ 步数是否用尽
    private void OnStepIsOver()
    {
        this.bStep.OnStepIsOver -= this.OnStepIsOver;
        this.isStepIsOver = true;
    }

    public bool CheckLose()
    {
        // Any one lose flag is enough.
        return this.isMyFighterDie == true || isTimeIsOver == true || isStepIsOver == true;
    }

    public bool CheckWin()
    {
        // Every win flag must be true.
        return this.isConditionMeet == true && this.isNpcDie == true && isScorePassed == true;
    }
}
