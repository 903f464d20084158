/*
 * Runs the victory screen after a battle. Start dims the end-of-battle capture as a backdrop and
 * spawns a word animation linked back to this view. In shows the main panel, and ShowResult
 * reports the battle through ReqBattle.Finish behind a loading mask. The GameFinish callback fills
 * the labels, works out the target level and progress, updates the saved star record and builds
 * VitoryData for Init, which plays the star or KO animation. Update then animates the experience
 * bar from Global.beforeLevel and beforeProgress toward afterLevel and afterProgress. A key press
 * skips straight to the final values, and BtnClickEvent chooses the next module. State is shared
 * through static Global fields.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using System;
public class UIVitoryView : BaseView
{

    public UILabel lblCurLevel;
    public UILabel lblCurGrade;//玩家当前等级
    public UISlider sliderCurProgress;
    public UILabel lblSliderValue;
    public UITexture texture;

    public GameObject spriteRecStar0;
    public GameObject spriteRecStar1;
    public GameObject spriteRecStar2;

    public UISprite bestTip;//是否创造最好记录提示

    public SkeletonAnimation animationStar;//获得星星动画
    public SkeletonAnimation animationKO;//获得星星动画

    public GameObject levelUpObj;//升级提示

    public GameObject mainObj;


    private List<VitoryData> vitoryData = new List<VitoryData>();
    private int curLevel;
    private int curGrade;
    private float curProgress;
    private int curStar;
    private int recordStar;
    private bool isLastLevel;

    private GameObject tempMask;
    private GameObject tempLoad;
    /// <summary>
    /// True while the experience bar is animating. GameFinish sets it, and it is cleared when the
    /// bar reaches its target or a key is pressed.
    /// </summary>
    private bool flag;

    /// <summary>
    /// The bar advances by 0.3 of a level per second, so filling a whole level takes about 3.3 s.
    /// </summary>
    private float progressSpeed = 0.3f;
    private List<int> tempList = new List<int>();
    private bool isSuccess = true;

    /// <summary>
    /// Stays false until the server answers in GameFinish. It gates both the key skip in Update and
    /// the buttons.
    /// </summary>
    private bool isCanClick = false;
    /// <summary>
    /// Read from Global once, when this component is created.
    /// </summary>
    private VitoryData middleData = Global.CURR_GAMEENDMIDDLEDADA;
    private bool isBossStyle;//是否是boss关（运动风格）

    private float timeCount = 0;
    private int curSta;
    private int score;
    private List<int> tempBlockerIdList = new List<int>();
    private List<int> tempItemList = new List<int>();
    private string achievementStr = string.Empty;
    private AchievementInStage achievement;//成就条件
    private bool isLevelUp = false;

    // Use this for initialization
    void Start()
    {
        isBossStyle = CurSectionIsBossStyle();
        if (isBossStyle)
        {
            bestTip.gameObject.SetActive(false);
        }

        // Zeroed here, then overwritten by ShowResult and GameFinish before flag lets Update
        // animate them.
        Global.beforeProgress = Global.afterProgress = 0;

        Jump.PlaySoundByType(1, gameObject);

        if (Global.GameEndCapture != null)
        {
            texture.mainTexture = Global.GameEndCapture;
            // Tints the capture to 30% brightness so the result panel stands out over it.
            texture.color = new Color(0.3f, 0.3f, 0.3f, 1);

        }
        // Cleared so a later screen does not pick up this capture.
        Global.GameEndCapture = null;

        GameObject parent = UIManager.getGameObject();
        GameObject pref = Resources.Load("PrefabLight/Moudle/Word/Prefab_Animation_word") as GameObject;
        GameObject WordAnimationPanel = NGUITools.AddChild(parent, pref);
        WordAnimation wordAnimation = WordAnimationPanel.transform.FindChild("word").GetComponent<WordAnimation>();
        wordAnimation.type = 8;
        wordAnimation.vitoryView = this;


    }

    // Update is called once per frame
    void Update()
    {

        // tempMask and tempLoad are assigned by ShowLoadAndMask in ShowResult, which runs before
        // GameFinish sets isCanClick, so they exist by the time this branch runs.
        if (isCanClick)
        {
            tempMask.SetActive(false);
            tempLoad.SetActive(false);
            if (Input.anyKey)
            {
                flag = false;
                lblCurGrade.text = "lv." + Global.afterLevel;
                sliderCurProgress.value = Global.afterProgress;
                // Rounds to two decimals and then to a percent, e.g. 0.456 becomes "0.46" and then
                // 46%.
                lblSliderValue.text = Mathf.RoundToInt(float.Parse(Global.afterProgress.ToString("0.00")) * 100) + "%";

                if (isLevelUp)
                {
                    isLevelUp = false;
                    if (Global.afterLevel == 10)    //新开PVP关卡
                    {
                        UIVitoryControl.isOpenPVPStyle = true;
                    }
                    levelUpObj.SetActive(true);
                }

            }

        }
        if (flag)
        {
            timeCount += Time.deltaTime;
            // While levels remain to gain, the bar fills to 1, then beforeLevel increments and the
            // progress restarts at 0. Example: level 3 at 0.8 toward level 4 at 0.2 fills for
            // about 0.67 s, becomes level 4 at 0, then goes on to 0.2.
            if (Global.beforeLevel < Global.afterLevel)
            {
                if (Global.beforeProgress < 1f)
                {
                    Global.beforeProgress += progressSpeed * Time.deltaTime;
                }
                else
                {
                    Global.beforeLevel += 1;
                    Global.beforeProgress = 0f;
                }
            }
            else
            {

                if (Global.beforeProgress < Global.afterProgress)
                {
                    Global.beforeProgress += progressSpeed * Time.deltaTime;
                    sliderCurProgress.value = Global.beforeProgress;
                    lblSliderValue.text = Mathf.RoundToInt(float.Parse(Global.beforeProgress.ToString("0.00")) * 100) + "%";
                }
                else
                {
                    flag = false;
                    if (isLevelUp)
                    {
                        if (Global.afterLevel == 10)    //新开PVP关卡
                        {
                            UIVitoryControl.isOpenPVPStyle = true;
                        }

                        // Shows the level-up hint only when the bar took longer than 1.7 s.
                        // Otherwise the showLevelUp coroutine started by Init shows it at 1.7 s.
                        if (timeCount > 1.7f)
                        {
                            levelUpObj.SetActive(true);
                        }
                    }
                }
            }
            sliderCurProgress.value = Global.beforeProgress > Global.afterProgress ? Global.afterProgress : Global.beforeProgress;
            lblSliderValue.text = Mathf.RoundToInt(float.Parse(sliderCurProgress.value.ToString("0.00")) * 100) + "%";
            lblCurGrade.text = "lv." + Global.beforeLevel;
        }
    }

    IEnumerator showLevelUp(float time)
    {
        yield return new WaitForSeconds(time);

        // Counterpart of the check in Update, so the level-up hint appears exactly once, whichever
        // path reaches it first.
        if (timeCount <= 1.7 && isLevelUp)
        {
            levelUpObj.SetActive(true);
            isLevelUp = false;
        }

    }


    public void In()
    {
        mainObj.SetActive(true);
        ShowResult();
    }
    override public void InitView()
    {
    }
    /// <summary>
    /// Reads Global.CURR_VITORYDATA, so it must run after GameFinish has stored the new data.
    /// </summary>
    private void Init()
    {
        VitoryData data = Global.CURR_VITORYDATA;
        curGrade = data.curGrade;
        curLevel = data.curLevel;
        isLastLevel = data.isLastLevel;
        curProgress = data.curProgress;
        curStar = data.curStar;
        recordStar = data.recordStar;


        if (isBossStyle)
        {
            animationKO.gameObject.SetActive(true);
        }
        else
        {
            animationStar.gameObject.SetActive(true);
            // Type 0 drives the earned-star animation and type 1 the record-star sprites.
            ShowByNumAndType(0, curStar);
            ShowByNumAndType(1, recordStar);
        }
        StartCoroutine(showLevelUp(1.7f));
    }
    IEnumerator showProgress()
    {
        yield return new WaitForSeconds(1);
    }
    public void ShowByNumAndType(int type, int num)
    {

        // Star counts outside 0 to 3 change nothing. With type 0 and zero stars the star animation
        // is left as it was.
        switch (num)
        {
            case 0:
                if (type == 0)
                {
                    return;
                }
                else
                {
                    spriteRecStar0.SetActive(false);
                    spriteRecStar1.SetActive(false);
                    spriteRecStar2.SetActive(false);
                    bestTip.gameObject.SetActive(false);
                }
                break;
            case 1:
                if (type == 0)
                {
                    ChangeAnimation(animationStar, "1star");
                }
                else
                {
                    spriteRecStar0.SetActive(true);
                    spriteRecStar1.SetActive(false);
                    spriteRecStar2.SetActive(false);
                    bestTip.gameObject.SetActive(true);
                }
                break;
            case 2:
                if (type == 0)
                {
                    ChangeAnimation(animationStar, "2star");
                }
                else
                {
                    spriteRecStar0.SetActive(true);
                    spriteRecStar1.SetActive(true);
                    spriteRecStar2.SetActive(false);
                    bestTip.gameObject.SetActive(true);
                }
                break;
            case 3:
                if (type == 0)
                {
                    ChangeAnimation(animationStar, "3star");
                }
                else
                {
                    spriteRecStar0.SetActive(true);
                    spriteRecStar1.SetActive(true);
                    spriteRecStar2.SetActive(true);
                    bestTip.gameObject.SetActive(true);
                }
                break;
        }



    }

    /// <summary>
    /// Does nothing until the server result has arrived. The collider is disabled so the button
    /// cannot fire twice, and navigation waits 3 s after LoadingSectionController is created.
    /// </summary>
    IEnumerator BtnClickEvent(GameObject obj)
    {
        if (!isCanClick)
        {
            yield break;
        }
        obj.GetComponent<BoxCollider>().enabled = false;
        Jump.PlaySoundByType(1, gameObject, true);
        new LoadingSectionController();
        yield return new WaitForSeconds(3f);
        switch (obj.name)
        {

            case "TryAgain":
                UIManager.instance.ToMoudle(typeof(SectionController).ToString(), "UISkillSelect");
                break;
            case "BackBtn":
                UIManager.instance.ToMoudle(typeof(SectionController).ToString());
                break;
            case "NextLevel":
                // maxFloor comes from the last configured section, and floor from the configured
                // entry whose id matches the current section.
                int maxFloor = Global.SYS_CONFIG.tinySection.LastOrDefault().floor;
                int floor = Global.SYS_CONFIG.tinySection.Where(a => a.sectionId == Global.CURR_SECTIONDATA.sectionId).FirstOrDefault().floor;
                var list = Global.SYS_CONFIG.tinySection.Where(b => b.floor == floor);
                tempList = new List<int>();
                foreach (TinySectionDefine s in list)
                {
                    tempList.Add(s.sectionId);
                }
                tempList.Sort();


                int tempCount = 0;
                // Walks the current floor's sections in ascending id. Each one missing from
                // careerInfo issues its own LevelIntro.<floor>.<id> navigation, and the loop
                // continues after the yield.
                for (int i = 0; i < tempList.Count; i++)
                {
                    SectionInfo si = Global.playerExtra.playerExtend.careerInfo.Where(a => a.sectionId == tempList[i]).FirstOrDefault();
                    if (si == null)
                    {
                        UIManager.instance.ToMoudle(typeof(SectionController).ToString(), "LevelIntro." + floor + "." + tempList[i]);
                        yield return null;
                    }
                    else
                    {

                        tempCount++;
                    }
                }
                tempList = new List<int>();

                // Reached only when every section on this floor has been played. On the last floor
                // it returns to the section module; otherwise it looks at the next floor.
                if (tempCount == list.Count())//检查奇数关卡是否通过并解锁偶数关卡
                {
                    if (floor >= maxFloor)
                    {
                        UIManager.instance.ToMoudle(typeof(SectionController).ToString());
                    }
                    else
                    {
                        //获取偶数关，若不存在，进入第一个偶数关
                        var secList = Global.SYS_CONFIG.tinySection.Where(b => b.floor == floor + 1);
                        foreach (TinySectionDefine info in secList)
                        {
                            tempList.Add(info.sectionId);
                        }
                        if (tempList.Count > 0)
                        {
                            tempList.Sort();
                        }


                        // tempList[0] is the lowest section id on the next floor, and sNext is the
                        // player's record for the section whose id is one above the current one.
                        SectionInfo sNextFloor = Global.playerExtra.playerExtend.careerInfo.Where(a => a.sectionId == tempList[0]).FirstOrDefault();
                        SectionInfo sNext = Global.playerExtra.playerExtend.careerInfo.Where(a => a.sectionId == Global.CURR_SECTIONDATA.sectionId + 1).FirstOrDefault();

                        TinySectionDefine tdefine = Global.SYS_CONFIG.tinySection.Where(b => b.sectionId == tempList[0]).FirstOrDefault();
                        SectionInfo si = Global.playerExtra.playerExtend.careerInfo.Where(a => a.sectionId == Global.CURR_SECTIONDATA.sectionId).FirstOrDefault();
                        // The current section's record normally exists, because GameFinish adds
                        // it. A played next section returns to the section module. An unplayed
                        // first section of the next floor opens its intro. Otherwise no navigation
                        // happens.
                        if (si != null)
                        {
                            if (sNext != null)//已开始的关卡，直接进入
                            {
                                UIManager.instance.ToMoudle(typeof(SectionController).ToString());
                                yield return null;
                            }
                            else if (sNextFloor == null)//未开始的下一关
                            {
                                UIManager.instance.ToMoudle(typeof(SectionController).ToString(), "LevelIntro." + tdefine.floor + "." + tdefine.sectionId);
                            }
                        }
                    }
                }
                break;
        }
    }
    public void ChangeAnimation(SkeletonAnimation skAnima, string animationName, bool loop = false, float timeScale = 1.0f)
    {
        // Removing the handler before adding it keeps repeated calls from attaching
        // OnAnimationEvent more than once.
        skAnima.state.Event -= OnAnimationEvent;
        skAnima.AnimationName = animationName;
        skAnima.timeScale = timeScale;
        skAnima.loop = loop;
        skAnima.Reset();
        skAnima.state.Event += OnAnimationEvent;
    }

    public void OnAnimationEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
    }
    private void ShowResult()
    {

        // Cleared here; AchievementHandler below counts this battle's bombs into it before Finish sends it.
        Jump.bombNum = 0;//胜利后清楚炸弹数目

        // Captures the level and progress before the award, e.g. exp 450 of a 1000 level maximum
        // gives 0.45.
        Global.beforeLevel = Global.USER_DATA.level;
        Global.beforeProgress = (float)Global.USER_DATA.exp / (float)Global.USER_DATA.levelMaxExp;

        achievement = Global.CURR_SECTIONDATA.stageCondition.achievementInStage;
        Jump.AchievementHandler(achievement, ref achievementStr, tempItemList, tempBlockerIdList);
        ReqBattle rb = new ReqBattle();

        // Without mid-game data the result defaults to a success with 1 star and a score of 5000.
        if (middleData == null)
        {
            isSuccess = true;
            curSta = 1;
            score = 5000;
        }
        else
        {
            isSuccess = middleData.isSuccess;
            curSta = Jump.GetStar(middleData.getScore);
            score = middleData.getScore;
        }
        // The battle's length in seconds, measured from Global.RECORDTIME.
        TimeSpan sp = DateTime.Now - Global.RECORDTIME;
        int extGold = 0;
        List<int> useItem = new List<int>();
        for (int i = 0; i < Global.ItemFromPacket.Count; i++)
        {
            useItem.Add(Convert.ToInt32(Global.ItemFromPacket[i]));
        }

        int useMoney = Global.DiamondUsedInGame;
        // Joins the values with spaces, except useItem.Count and extGold, which are joined
        // directly (2 items and 0 gold give "20"). The MD5 of that string goes out as the sign.
        string sign = Jump.Md5(Global.BattleId + " " + (int)sp.TotalSeconds + " " + isSuccess.ToString().ToLower() + " " + curSta + " " + score + " " + useItem.Count + extGold + " " + useMoney);
        rb.Finish(GameFinish, Global.BattleId, (int)sp.TotalSeconds, isSuccess, curSta, score, extGold, useMoney, useItem, achievementStr, achievement.bestCombo, Jump.bombNum, sign);
        // The mask and spinner stay up until GameFinish hides them.
        Jump.ShowLoadAndMask(gameObject, ref tempMask, ref tempLoad);
        //每次关卡战斗结束后，记录打过该关卡，无论成功失败
        Global.playerExtra.playerExtend.maxSection += 1;
    }
    private void GameFinish(BattleAward battleAward)
    {
        isCanClick = true;
        tempMask.SetActive(false);
        tempLoad.SetActive(false);

        SectionData tempData = Global.CURR_SECTIONDATA;
        lblCurGrade.text = "lv." + battleAward.afterLevel + string.Empty;

        // Pads single-digit ids, e.g. 7 becomes "07".
        lblCurLevel.text = tempData.sectionId < 10 ? "0" + tempData.sectionId : string.Empty + tempData.sectionId;
        float tempAfterProgress;
        // A zero level together with zero exp is treated as no award data and falls back to the
        // current user data. Global.afterLevel is not updated in this branch.
        if (battleAward.afterLevel == 0 && battleAward.afterExp == 0)
        {
            battleAward.afterLevel = Global.USER_DATA.level;
            battleAward.afterExp = Global.USER_DATA.exp;
            tempAfterProgress = (float)Global.USER_DATA.exp / (float)Global.USER_DATA.levelMaxExp;
        }
        else
        {
            // Divides by the levelMaxExp held in USER_DATA before the award.
            tempAfterProgress = (float)battleAward.afterExp / (float)Global.USER_DATA.levelMaxExp;
            Global.afterLevel = battleAward.afterLevel;
        }

        if (Global.beforeLevel < Global.afterLevel)
        {
            isLevelUp = true;
        }

        // Capped at 0.99 so the bar never shows as full, e.g. 1.2 becomes 0.99.
        Global.afterProgress = tempAfterProgress > 0.99f ? 0.99f : tempAfterProgress;
        flag = true;
        Global.playerExtra.playerExtend.maxFloor = battleAward.afterMaxFloor;
        // This local shadows the recordStar field.
        int recordStar = GlobalUtil.getMaxStar();//获取之前记录的星星数量
        int extGold = battleAward.gold;
        SectionInfo si = Global.playerExtra.playerExtend.careerInfo.Where(a => a.sectionId == tempData.sectionId).FirstOrDefault();
        if (si == null)
        {
            si = new SectionInfo();
            si.sectionId = tempData.sectionId;
            si.star = curSta;
            Global.playerExtra.playerExtend.careerInfo.Add(si);
        }
        else
        {
            // Keeps the best star count ever earned for this section.
            if (curSta > si.star)
            {
                si.star = curSta;
            }
        }
        if (isSuccess)
        {
            // A success keeps the earlier record, or uses this battle's stars when the record was
            // 0. A failure shows no record stars.
            recordStar = recordStar == 0 ? curSta : recordStar;
        }
        else
        {
            recordStar = 0;
        }
        // Marks the screen as the last level when sectionId is 10, and shows the next level when
        // tempAfterProgress reaches 1 or more.
        VitoryData data = new VitoryData(isSuccess, 300, Global.CURR_SECTIONDATA.sectionId == 10, Global.CURR_SECTIONDATA.sectionId, curSta, recordStar, (tempAfterProgress < 1f ? Global.USER_DATA.level : (Global.USER_DATA.level + 1)), tempAfterProgress, extGold);
        Global.CURR_VITORYDATA = data;

        Init();
        // Any exception from ReSet is swallowed, so DiamondUsedInGame is still reset.
        try
        {
            SectionData.ReSet();
        }
        catch (System.Exception)
        {
        }
        Global.DiamondUsedInGame = 0;
    }
    private bool CurSectionIsBossStyle()
    {
        for (int i = 0; i < Global.SYS_CONFIG.tinySection.Count; i++)
        {
            // The current section counts as boss style when its configured type has the TYPE_FIGHT
            // bit set.
            if ((Global.SYS_CONFIG.tinySection[i].type & SectionDefine.TYPE_FIGHT) != 0 && Global.SYS_CONFIG.tinySection[i].sectionId == Global.CURR_SECTIONDATA.sectionId)
            {
                return true;
            }
        }
        return false;
    }
}
