/*
 * PvP skill selection screen that shows both fighters from the shared model, builds three skill
 * slots priced at PvP rates and keeps running gold and diamond totals as the slots change. Slot
 * callbacks feed SkillItemCallBack, which updates the totals and the comma-joined skill names.
 * ClickStartFight checks energy and funds before sending ReqPVP, and StartBack records the battle
 * and opens the pre-fight loading screen.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class UISkillForPvPView : BaseView {
    //玩家1信息
    public UISprite spMyHead;
    public UILabel lbMyName;
    public UILabel lbMyLV;
    //玩家2信息
    public UISprite spEnHead;
    public UILabel lbEnName;
    public UILabel lbEnLV;
    //价钱信息
    public UILabel lbTotalCoinPrice;
    public UILabel lbTotalDiamondPrice;
    //表格和表格遮罩
    public UIGrid grid;
    public GameObject goMask;
    //技能框
    public GameObject SkillItem;
    //开始按钮
    public UIButton btnStartGame;
    public SkeletonAnimation goAnimationHeart;
    
    
    private List<ViewSKillItemV1> itemSkills;
    //价格信息
    private int TotalGoldPrice;
    private int TotalDiamodPrice;
    private string strSkillNames;

    /// <summary>
    /// Because this field is static, the last model set by InitView is shared by every instance.
    /// </summary>
    public static PVPFighterModel model;

    private bool iscodedown;
    public override void InitView()
    {
        model = (controller as UISkillForPvPController).model;
        lbTotalCoinPrice.text = "0";
        lbTotalDiamondPrice.text = "0";
        strSkillNames = string.Empty;

        // Names longer than six characters are cut to their first six, so a nine-character name
        // shows only its first six.
        lbMyName.text = model.my_name.Length > 6 ? model.my_name.Substring(0, 6) : model.my_name;
        lbMyLV.text = model.my_level.ToString();
        // Head sprites are looked up as "picture_" followed by the head value.
        spMyHead.spriteName = "picture_" + model.my_head;
        lbEnName.text = model.opp_name.Length > 6 ? model.opp_name.Substring(0, 6) : model.opp_name;
        lbEnLV.text = model.opp_level.ToString() ;
        spEnHead.spriteName = "picture_" + model.opp_head;

        itemSkills = new List<ViewSKillItemV1>();
        // Exactly three slots are built, so mySkillList must hold at least 3 ids; an id of -1 gives a
        // null item to InitView.
        List<UISkillItem> Items = UISkillItem.getItemsByIDsForPvP(model.mySkillList);
        for (int i = 0; i < 3; i++)
        {
            GameObject go = NGUITools.AddChild(this.gameObject,SkillItem);
            ViewSKillItemV1 item = go.GetComponent<ViewSKillItemV1>();
            item.InitView(Items[i], i,SkillItemCallBack);
            itemSkills.Add(item);
            // Reparenting under the grid before Reposition lets the grid lay out the three slots.
            go.transform.parent = grid.transform;
        }
        grid.Reposition();
    }

    void SkillItemCallBack(int index, UISkillItem item)
    {
        // An item reported as open has its price taken off the totals, and one reported as select
        // has it added. Both price-type branches use the same fields because getItemByID already
        // stored PvP or PvE prices in gold and diamond. Example: selecting a 100-gold skill raises
        // TotalGoldPrice from 0 to 100, and reopening it brings it back to 0.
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

        // Names are rebuilt from all slots every time, in slot order, each followed by a comma, so
        // selecting slots A and C gives "A,C,".
        strSkillNames = string.Empty;

        foreach (ViewSKillItemV1 it in itemSkills)
        {
            if (it.item != null && it.item.state == SkillItemState.select)
            {
                strSkillNames += it.item.Name;
                strSkillNames += ",";
            }
        }
        Debug.Log(strSkillNames);        
        //刷新总价值信息
        LoadTotalData();
    }

    //刷新总价值信息
    private void LoadTotalData()
    {
        lbTotalCoinPrice.text = TotalGoldPrice.ToString();
        lbTotalDiamondPrice.text = TotalDiamodPrice.ToString();
    }

    //获取选择的技能列表
    private List<int> getSelectList()
    {
        List<int> result = new List<int>();
        foreach (ViewSKillItemV1 item in itemSkills)
        {
            // Empty slots have a null item and are skipped, and the ids come back in slot order.
            if (item.item != null && item.item.state == SkillItemState.select)
            {
                result.Add(item.item.skill.id);
            }
        }
        return result;
    }
    //开始战斗
    private void ClickStartFight()
    {
        // Checks run in the order energy, gold, diamond; the first failure shows its message code
        // and stops the request.
        if (Global.USER_DATA.energy <= 0)
        {
            ServerListenerView.ShowMoneyNotEnoughtByStatic("30002");
            return;
        }

        if (TotalGoldPrice > Global.USER_DATA.gold)
        {
            ServerListenerView.ShowMoneyNotEnoughtByStatic("10007");
            return;
        }
        if (TotalDiamodPrice > Global.USER_DATA.diamond)
        {
            ServerListenerView.ShowMoneyNotEnoughtByStatic("10009");
            return;
        }
        // The flag blocks repeat clicks until codeDownOver clears it one second later; Invoke
        // finds that method by its name string.
        if (iscodedown) return;
        iscodedown = true;
        Invoke("codeDownOver", 1);
        
        // goMask is shown before the request is sent.
        goMask.SetActive(true);
        int roleId = Global.CURR_STAGEUSERFIGHTERNFO.fighterId;

        ReqPVP reqPVP = new ReqPVP();
        reqPVP.Start(StartBack, model.opp_id, TotalGoldPrice, TotalDiamodPrice, strSkillNames);
    }
    private void codeDownOver()
    {
        iscodedown = false;
    }

    private void AnimationBack()
    {
        Debug.Log("ah.initView(startPos, targetPos, goAnimationHeart, 3, back);");
        goAnimationHeart.gameObject.SetActive(false);
        //数据请求
        int roleId = Global.CURR_STAGEUSERFIGHTERNFO.fighterId;
        Debug.Log("--roleId--" + roleId);
        Debug.Log("--model.EnId--" + model.opp_id);
        Debug.Log("--TotalGoldPrice--" + TotalGoldPrice);
        Debug.Log("--TotalDiamodPrice--" + TotalDiamodPrice);
        Debug.Log("--strSkillNames--" + strSkillNames);
        
        
        // Sends the same request as ClickStartFight, after hiding the heart animation, but without
        // the energy and funds checks.
        ReqPVP reqPVP = new ReqPVP();
        reqPVP.Start(StartBack, model.opp_id, TotalGoldPrice, TotalDiamodPrice, strSkillNames);

        
    }
    void StartBack(long num)
    {
        // The number returned by the request is stored as the battle id, together with the current
        // time.
        Global.BattleId = num;
        Global.RECORDTIME = System.DateTime.Now;

        Debug.Log(Global.Stage_Type);
        // Selected skill ids are handed to PVPData before the loading controller is created.
        PVPData.SetPVPPlayerSkill(getSelectList());

        new FightingBeforeLoadingController(FightingType.PVP);
    }
    //点击背景还回到选择人界面
    void ClickBack()
    {
        Debug.Log("ClickBack");
        // Hands navigation back to the controller.
        controller.DoMoveBack();
    }

    //获得用户点击的技能信息
    void ClickShowWinSkillContent()
    {
        new SkillInfoController(gameObject);
    }
}
