/*
 * Runs the pre-battle skill picker. InitView builds six skill slots: three fixed ones taken from
 * the section or the fighter, and three that can be rerolled through the server. Each slot view
 * reports its toggles to SkillItemCallBack, which keeps running gold and diamond totals and a
 * comma-separated name list. ClickStartFight checks these totals against the player's energy, gold
 * and diamonds and sends them with ReqBattle.Start, and StartBack stores the chosen ids before the
 * fight loads. A reroll goes from ClickRefresh through the handle animation, RefreshSkillAnim, the
 * server, RefreshBack, FirstBack and SecondBack, and isRefreshing blocks new rerolls until it
 * ends.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UISkillSelectV1View : BaseView
{

    /// <summary>
    /// 左边0-2控件
    /// </summary>
    public UIGrid grid;
    
    /// <summary>
    /// Taken from this same GameObject in InitView; it drives the staged reveal over the three
    /// rerollable slots.
    /// </summary>
    private UISkillRefreshView viewRefresh;
    private AnimationHandleView viewHandle;

    /// <summary>
    /// Sum of the gold prices of every selected slot, kept up to date by SkillItemCallBack: the
    /// price is added on select and subtracted on deselect. InitView resets it to zero.
    /// </summary>
    private int TotalGoldPrice;

    private int TotalDiamodPrice;

    /// <summary>
    /// Names of the selected skills, each followed by a comma, rebuilt from scratch on every
    /// toggle; for example, selecting A then B gives A,B,.
    /// </summary>
    private string strSkillNames;

    public GameObject goMask;
    private List<ViewSKillItemV1> skillDefaults;
    /// <summary>
    /// The views at slot indexes 3 to 5, which are the only slots a reroll replaces.
    /// </summary>
    private List<ViewSKillItemV1> skillRefreshs;

    /// <summary>
    /// Skill ids the six slots were built from; RefreshSkillAnim sends a copy of them with each
    /// reroll request.
    /// </summary>
    private List<int> roleSkills;

    /// <summary>
    /// 显示刷新消耗元宝
    /// </summary>
    public UILabel lbRefreshPrice;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public override void InitView()
    {
        viewRefresh = GetComponent<UISkillRefreshView>();
        viewHandle = this.GetComponent<AnimationHandleView>();
        viewHandle.InitView();

        UnityEngine.Debug.Log("-------------" + Global.CURR_SECTIONDATA.sectionType);

        // Sections whose type lacks the TYPE_FIGHT bit take all six ids from the section defaults.
        // Fight sections take the fighter's own skills and append defaults 3 to 5; for example,
        // fighter ids [a,b,c] become [a,b,c,d3,d4,d5].
        if ((Global.CURR_SECTIONDATA.sectionType & SectionDefine.TYPE_FIGHT) == 0)
        {
            roleSkills = Global.CURR_SECTIONDATA.defaultSkill;
        }
        else
        {
            // Slots 0 to 2 read entries 0 to 2 and slots 3 to 5 read entries 3 to 5, so the
            // fighter list lines up only when it holds exactly three ids, and defaultSkill must
            // hold at least six.
            roleSkills = Global.CURR_STAGEUSERFIGHTERNFO.GetSkillsList();
            UnityEngine.Debug.Log(roleSkills.Count + "-------------");
            for (int i = 3; i < 6; i++)
            {
                roleSkills.Add(Global.CURR_SECTIONDATA.defaultSkill[i]);
            }
        }
        
        // items must hold at least six entries because both loops below index up to 5; a null
        // entry means the slot has no skill.
        List<UISkillItem> items = UISkillItem.getItemsByIDs(roleSkills);

        skillDefaults = new List<ViewSKillItemV1>();
        UnityEngine.Debug.Log(skillDefaults.Count+"---" + UIGuideView.CanUsePerfectBegin().ToString());
        for (int i=0;i<3;i++)
        {
            GameObject go = NGUITools.AddChild(gameObject, Resources.Load("PrefabLight/Moudle/PvP&PvESkillSeclet/Prefab_SkillItem") as GameObject);
            ViewSKillItemV1 view = go.GetComponent<ViewSKillItemV1>();

            // An empty fixed slot is shown locked, whereas an empty rerollable slot goes through
            // InitView and shows the empty question-mark state.
            if (items[i] == null)
            {
                view.initViewLock();
            }
            else
            {
                // Skill 6045 is shown locked in the fixed slots unless CanUsePerfectBegin is true.
                // A locked view keeps a null item, so it never counts toward the prices or the
                // selection.
                if (UIGuideView.CanUsePerfectBegin())
                {
                    view.InitView(items[i], i, SkillItemCallBack);
                }
                else if(items[i].skill.id == 6045)
                {
                    view.initViewLock();
                }
                else
                {
                    view.InitView(items[i], i, SkillItemCallBack);
                }
                UnityEngine.Debug.Log("---id--" + items[i].skill.id);
                
            }
            skillDefaults.Add(view);

            // Reparented under the grid so that Reposition below lays out all six slots in the
            // order they were created.
            go.transform.parent = grid.transform;
        }

        UnityEngine.Debug.Log("skills----" + items.Count);
        skillRefreshs = new List<ViewSKillItemV1>();
        for (int i = 3; i < 6; i++)
        {
            GameObject go = NGUITools.AddChild(gameObject, Resources.Load("PrefabLight/Moudle/PvP&PvESkillSeclet/Prefab_SkillItem") as GameObject);
            ViewSKillItemV1 view = go.GetComponent<ViewSKillItemV1>();
            view.InitView(items[i], i, SkillItemCallBack);
            skillRefreshs.Add(view);


            go.transform.parent = grid.transform;
        }
        grid.Reposition();

        TotalGoldPrice = 0;
        TotalDiamodPrice = 0;
        // The label shows Global.refreshPrice, the same value ClickRefresh checks the player's
        // gold against.
        lbRefreshPrice.text = Global.refreshPrice.ToString();
        strSkillNames = string.Empty;
    }

    void LoadTotalData()
    { 
       
    }
    /// <summary>
    /// 主动设置已经 被选的技能数据
    /// </summary>
    public void SetSkillData1()
    {
        // Keeps only the fighter skills whose state is select and replaces the fighter's list with
        // them, which drops the unselected skills from the shared user data.
        List<SkillData> skillDatas = new List<SkillData>();
        List<SkillData> fighterSkills = Global.USER_DATA.CURR_MY_FIGHTERDATA.skillList;
        for (int i = 0; i < fighterSkills.Count; i++)
        {

            if (fighterSkills[i].state == SkillItemState.select)
            {
                skillDatas.Add(fighterSkills[i]);
            }
        }
        Global.USER_DATA.CURR_MY_FIGHTERDATA.skillList = skillDatas;

        UnityEngine.Debug.Log("==="+skillDatas.Count);
    }

    void SkillItemCallBack(int index, UISkillItem item)
    {
        // Runs after the slot has already flipped its state. Open means the slot was just
        // deselected, so its prices come off the totals; select means they are added. For example,
        // an item costing 200 gold and 0 diamonds moves TotalGoldPrice from 0 to 200 and back.
        // Both price types change the totals in the same way.
        if (item.state == SkillItemState.open)
        {
            if (item.priceType == SkillPriceType.pve)
            {
                TotalGoldPrice -= item.gold;
                TotalDiamodPrice -= item.diamond;
            }
            else
            {
                TotalGoldPrice -= item.gold;
                TotalDiamodPrice -= item.diamond;
            }
        }
        if (item.state == SkillItemState.select)
        {
            if (item.priceType == SkillPriceType.pve)
            {
                TotalGoldPrice += item.gold;
                TotalDiamodPrice += item.diamond;
                 
            }
            else
            {
                TotalGoldPrice += item.gold;
                TotalDiamodPrice += item.diamond;
                
            }
        }
        

        // The name list is rebuilt from all six slots rather than patched, with the fixed slots
        // first; slots with a null item are skipped.
        strSkillNames = string.Empty;

        foreach (ViewSKillItemV1 itemView in skillDefaults)
        {
            if (itemView.item == null)
            {

            }
            else
            {
                if (itemView.item.state == SkillItemState.select)
                {
                    strSkillNames += itemView.item.Name;
                    strSkillNames += ",";
                }
            }            
        }
        foreach (ViewSKillItemV1 itemView in skillRefreshs)
        {
            if (itemView.item == null)
            {

            }
            else
            {
                if (itemView.item.state == SkillItemState.select)
                {
                    strSkillNames += itemView.item.Name;
                    strSkillNames += ",";
                }
            }
        }
        UnityEngine.Debug.Log(strSkillNames);
    }



    private List<int> getSelectList()
    {
        // Collects the ids of the selected skills, fixed slots before rerollable ones; the result
        // is empty when nothing is selected.
        List<int> skills = new List<int>();
        foreach (ViewSKillItemV1 itemView in skillDefaults)
        {
            if (itemView.item == null)
            {
                
            }
            else
            {
                if (itemView.item.state == SkillItemState.select)
                {
                    skills.Add(itemView.item.skill.id);
                }
            }            
        }
        foreach (ViewSKillItemV1 itemView in skillRefreshs)
        {
            if (itemView.item == null)
            {

            }
            else
            {
                if (itemView.item.state == SkillItemState.select)
                {
                    skills.Add(itemView.item.skill.id);
                }
            }            
        }
        return skills;
    }

    void ClickStartFight()
    {

        // The energy, gold and diamond checks come before the cooldown, so a refused click does
        // not start the one-second block.
        if (Global.USER_DATA.energy <= 0)
        {
            ServerListenerView.ShowMoneyNotEnoughtByStatic("30002");
            return;
        }

        if (this.TotalGoldPrice > Global.USER_DATA.gold)
        {
           ServerListenerView.ShowMoneyNotEnoughtByStatic("10007");
           return;
        }

        //选择需要消耗钻石数量
        if (this.TotalDiamodPrice > Global.USER_DATA.diamond)
        {
           ServerListenerView.ShowMoneyNotEnoughtByStatic("10009");
           return;
        }

        if (iscodedown)
        {
            return;
        }
        iscodedown = true;
        // Invoke finds codeDownOver by its name string, so renaming that method stops the cooldown
        // from ever clearing.
        this.Invoke("codeDownOver", 1f);

        // The mask is turned on before the request is sent, and the totals and names are sent
        // exactly as they are at this moment.
        goMask.SetActive(true);
        int friendId = Global.CURR_STAGEUSERFIGHTERNFO.friendId;
        ReqBattle req = new ReqBattle();
        req.Start(StartBack, Global.CURR_SECTIONDATA.chapterId,Global.CURR_SECTIONDATA.sectionId, friendId,
            this.TotalGoldPrice, this.TotalDiamodPrice, this.strSkillNames);
    }

    bool iscodedown;

    void codeDownOver()
    {
        iscodedown = false;
    }

    void StartBack(long num)
    {
        // Receives the battle id from the server. The selected skill ids are stored through
        // SectionData and the start time is recorded before the fight loading controller is
        // created; that controller is not kept in a field.
        Global.BattleId = num;
        SectionData.SetUserBuySkill(this.getSelectList());
    
        Global.RECORDTIME = DateTime.Now;

        new FightingBeforeLoadingController(FightingType.PVE);
    }

    void MoveBack()
    {
        UnityEngine.Application.LoadLevel(Global.Stage_Type);
    }

    void ClickBack()
    {
        UnityEngine.Debug.Log("ClickBack");
        this.controller.DoMoveBack();
    }


    void ClickRefresh()
    {
        // isRefreshing stays true from here through the server reply and both reveal callbacks
        // until SecondBack, so any click or direction input during a reroll is ignored.
        if (isRefreshing)
        {
            return;
        }

        // The player's gold is only compared with the reroll price here; it is not deducted.
        if (Global.USER_DATA.gold < Global.refreshPrice)
        {

            ServerListenerView.ShowMoneyNotEnoughtByStatic("10007");
            return;
        }
        isRefreshing = true;
        // The handle animation runs first and then calls callbackHadle, which starts the actual
        // reroll.
        viewHandle.ChangeMoveState(callbackHadle);
    }

    void callbackHadle()
    {
        RefreshSkillAnim();
    }

    /// <summary>
    /// Selected rerollable skills are about to be replaced, so they are deselected first: their
    /// prices leave the totals and their names the name list; otherwise the old cost and names
    /// would still be sent.
    /// </summary>
    void RefreshSkillAnim()
    {
        foreach (ViewSKillItemV1 itemView in skillRefreshs)
        {
            if (itemView.item == null)
            {

            }
            else
            {
                if (itemView.item.state == SkillItemState.select)
                {
                    // changeItem sets the item's state back to open, which makes the following
                    // call take the subtracting branch of SkillItemCallBack.
                    itemView.changeItem(itemView.item);
                    SkillItemCallBack(0, itemView.item);
                }
            }            
        }
        // Copied so that adding 6045 below does not change roleSkills itself.
        List<int> goodSkils = new List<int>();
        foreach (int skill in roleSkills)
        {
            goodSkils.Add(skill);
        }

        if (!UIGuideView.CanUsePerfectBegin())
        {
            goodSkils.Add(6045);
        }
        ReqBattle req = new ReqBattle();
        req.RefreshSkill(RefreshBack, Global.CURR_SECTIONDATA.chapterId ,Global.CURR_SECTIONDATA.sectionId, goodSkils, 1);
        UnityEngine.Debug.Log("ClickRefresh");
    }
    List<UISkillItem> RefreshBackskills;
    bool isRefreshing;
    void RefreshBack(List<int> list)
    {
        UnityEngine.Debug.Log("-----RefreshBack");
        // The returned ids are turned into items and kept for FirstBack. StartFresh receives both
        // callbacks, the three rerollable slot views and the number of new items.
        RefreshBackskills = UISkillItem.getItemsByIDs(list);

        viewRefresh.StartFresh(this.FirstBack, this.SecondBack, skillRefreshs, RefreshBackskills.Count);
    }
    void FirstBack()
    {
        // Replaces the slots in order, so the server list must hold no more than three ids because
        // skillRefreshs has only three views. Each new item starts open, so nothing is selected
        // and the totals, already cleared of the old picks, stay as they are.
        for (int i = 0; i < RefreshBackskills.Count; i++)
        {
            skillRefreshs[i].changeItem(RefreshBackskills[i]);
        }   
    }
    void SecondBack()
    {
        // This is the last step of a reroll: clearing the flag re-enables ClickRefresh, and then
        // the handle animation returns.
        isRefreshing = false;
        viewHandle.ChangeBackState();
    }

    void ClickShowWinSkillContent()
    {
        new SkillInfoController(gameObject);
    }

    /// <summary>
    /// All four direction handlers trigger the same reroll.
    /// </summary>
    void ClickRight()
    {

        this.ClickRefresh();
    }

    void ClickLeft()
    {

        this.ClickRefresh();
    }
    void ClickUp()
    {

        this.ClickRefresh();
    }
    void ClickDown()
    {

        this.ClickRefresh();
    }
}
/// <summary>
/// vIsteam detail lock,open and selected
/// </summary>
public class ViewSKillItemV1 : MonoBehaviour
{
    public UISprite spLock;
    public UISprite spSelectIcon;
    public UISprite spSelectFrame;


    public UISprite spSkillIcon;
    public UILabel lbPrice;
    public UILabel lbTitle;
    public UISprite spContetnBg;

    public GameObject goCoin;
    public GameObject goDiamond;
    public GameObject goBtn;
    public UISprite spSkillBg;

    /// <summary>
    /// Set only by InitView. Views made with initViewLock never receive it, and they return early
    /// in EventSkillIcon before it would be called.
    /// </summary>
    private Action<int, UISkillItem> callback;
    private int index;
    /// <summary>
    /// Public so the parent view can read each slot's item and its state; it is null for locked
    /// slots.
    /// </summary>
    public UISkillItem item;

    public string iconName;

    public  GameObject PanelBase;
    public SkeletonAnimation skblur;
    public SkeletonAnimation skstar_blast;

    /// <summary>
    /// Stored by StartAnimation: firstBack runs when the star burst starts, and secondBack runs
    /// when the burst ends.
    /// </summary>
    private Action firstBack;
    private Action secondBack;

    // Use this for initialization
    void Start()
    {         
    }

    // Update is called once per frame
    void Update()
    {

    }


    public void initViewLock()
    {
        changeItemState(SkillItemState.locked);
    }
    public void InitView(UISkillItem item,  int index, Action<int, UISkillItem> callback)
    {
        this.item = item;

        this.index = index;

        this.callback = callback;

        if (item==null)
        {
            changeItemNull();
        }
        else
        {
            changeItem(item);
        }
    }

     /// <summary>
     /// Only switches visibility, the button and the background; callers set item.state themselves.
     /// The locked and empty states disable the button so the slot takes no clicks, and the select
     /// state swaps the background to the faguang sprite.
     /// </summary>
     void  changeItemState(SkillItemState state)
    {
        if (state == SkillItemState.locked)
        {
            //状态一, 锁定状态，技能是未知的
            this.GetComponent<UIButton>().enabled = false;
            this.spLock.gameObject.SetActive(true);
            this.spSelectIcon.gameObject.SetActive(false);
            this.spSelectFrame.gameObject.SetActive(false);
            this.spSkillIcon.gameObject.SetActive(false);
            this.lbPrice.gameObject.SetActive(false);
            this.lbTitle.gameObject.SetActive(false);
            goCoin.gameObject.SetActive(false);
            goDiamond.gameObject.SetActive(false);
            goBtn.SetActive(false);

            spSkillBg.spriteName = "skill_frame";
        }
        else if (state == SkillItemState.open)
        {
            //状态二：解锁状态，还没被购买

            //显示价格

            this.GetComponent<UIButton>().enabled = true;
            // goCoin, goDiamond and goBtn are left as they are, because changeItem sets them just
            // before calling this.
            this.spLock.gameObject.SetActive(false);
            this.spSelectIcon.gameObject.SetActive(false);
            this.spSelectFrame.gameObject.SetActive(false);
            this.spSkillIcon.gameObject.SetActive(true);
            this.lbPrice.gameObject.SetActive(true);
            this.lbTitle.gameObject.SetActive(true);
            spSkillBg.spriteName = "skill_frame";

        }
        else if (state == SkillItemState.select)
        {

            this.GetComponent<UIButton>().enabled = true;
            this.spLock.gameObject.SetActive(false);
            this.spSelectIcon.gameObject.SetActive(true);
            this.spSelectFrame.gameObject.SetActive(true);
            this.spSkillIcon.gameObject.SetActive(true);
            this.lbPrice.gameObject.SetActive(true);
            this.lbTitle.gameObject.SetActive(true);
            spSkillBg.spriteName = "faguang";

        }
        else if (state == SkillItemState.empty)
        {
            this.GetComponent<UIButton>().enabled = false;
            this.spLock.gameObject.SetActive(false);
            this.spSelectIcon.gameObject.SetActive(false);
            this.spSelectFrame.gameObject.SetActive(false);
            this.spSkillIcon.gameObject.SetActive(true);
            // The empty state replaces the skill icon with the question sprite.
            this.spSkillIcon.spriteName = "question";
            this.lbPrice.gameObject.SetActive(false);
            this.lbTitle.gameObject.SetActive(false);
            this.goCoin.gameObject.SetActive(false);
            this.goDiamond.gameObject.SetActive(false);
            goBtn.SetActive(false);
            spSkillBg.spriteName = "skill_frame";
        }
        
    }

    public void changeItemNull()
    {
        changeItemState(SkillItemState.empty);
    }

    //播放金钱将技能弹出的动画
    public void StartAnimation(Action firstBack, Action secondBack)
    {
        // Hides the slot content and shows the blur for 1.3 seconds before PlayBlur_Star; Invoke
        // looks that method up by its name.
        this.firstBack = firstBack;
        this.secondBack = secondBack;
        PanelBase.SetActive(false);
        this.skstar_blast.gameObject.SetActive(false);
        this.skblur.gameObject.SetActive(true);
        this.Invoke("PlayBlur_Star",1.3f);
    }

    public void PlayBlur_Star()
    {
        PanelBase.SetActive(true);
        this.skstar_blast.gameObject.SetActive(true);
        this.skblur.gameObject.SetActive(false);
        skstar_blast.state.Event += OnAnimationEvent;
        ChangeAnimation(skstar_blast, "animation", true);
        // Runs once the burst is showing and the panel is visible again; this is where the parent
        // swaps the new items into the slots.
        firstBack();
    }
    public void StopAnimation()
    {
        // Reached from the burst's end event; it restores the panel and hands control back through
        // secondBack.
        PanelBase.SetActive(true);
        this.skstar_blast.gameObject.SetActive(false);
        this.skblur.gameObject.SetActive(false);
        secondBack();
    }
    //刷新内容的时候，要顺便刷新显示状态
    public void changeItem(UISkillItem item)
    {
        this.item = item;

        // A diamond price takes precedence over gold. An item with 5 diamonds and 100 gold shows
        // the diamond icon and 5; with 0 diamonds it shows the coin and 100.
        if (item.diamond > 0)
        {
            goCoin.SetActive(false);
            goDiamond.SetActive(true);
            lbPrice.text = item.diamond.ToString();
        }
        else
        {
            goCoin.SetActive(true);
            goDiamond.SetActive(false);
            lbPrice.text = item.gold.ToString();
        }
        goBtn.SetActive(true);

        // Every item placed here starts open, even one that was selected, and RefreshSkillAnim
        // relies on this to remove its price.
        item.state = SkillItemState.open;
        

        changeItemState(SkillItemState.open);

        spSkillIcon.spriteName = item.IconName;
        lbTitle.text = item.Name;

    }

    void EventSkillIcon()
    {

        // Null, empty and locked slots ignore clicks. Otherwise the state toggles between open and
        // select, and the parent is told only after the visuals change.
        if (item == null)
        {
            return;
        }
        if (item.state == SkillItemState.empty)
        {
            return;
        }
        if (item.state == SkillItemState.locked)
        {
            return;
        }

        if (item.state == SkillItemState.open)
        {
            item.state = SkillItemState.select;
        }
        else
        {
            item.state = SkillItemState.open;//状态 三 已买没选中
        }

        changeItemState(item.state);

        // The parent reads item.state to decide whether to add or subtract the prices, so the
        // state must be updated before this call.
        callback(index, item);


    }

    //button
    void ClickSkill()
    {
        EventSkillIcon();
    }


    public void OnAnimationEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        // Any Spine event whose string form is end stops the effect, whichever animation sent it.
        if (e.ToString() == "end")
        {
            this.StopAnimation();
        }
    }


    public void ChangeAnimation(SkeletonAnimation skAnima, string animationName, bool loop = false)
    {
        // Removing the handler before adding it means a repeated call does not attach it a second
        // time to the same state.
        skAnima.state.Event -= OnAnimationEvent;
        skAnima.AnimationName = animationName;
        skAnima.loop = loop;
        skAnima.Reset();
        skAnima.state.Event += OnAnimationEvent;
    }
}
