/*
 * Intro popup for the current section, Global.CURR_SECTIONDATA with its
 * Global.CURR_SECTION_DEFINE. InitView compares the stars the player has earned with the section's
 * unlock requirement and career record to pick the unlock or advance button, shows stars or a boss
 * marker, and adds the item prefab. The static ShowInfo builds the rich-text objective line. It
 * resets the shared static fragments headTxt, iconName, conditionTxt and totalStar, fills them
 * from the step or second limit and the unlock state, and packs the condition values into a comma
 * string. ShowInfoByContent and ShowString then turn that string into text. Unlocking goes through
 * the server, and UnLockSection stores the returned PlayerExtend before moving on to skill
 * selection.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class UILevelIntroView : BaseView
{
    public UILabel lblSectionId;
    public GameObject starObj;
    public GameObject bossObj;
    public UISprite spriteStar0;
    public UISprite spriteStar1;
    public UISprite spriteStar2;
    public GameObject advanceObj;
    public GameObject unLockObj;
    GameObject item;
    private SectionInfo sectionInfo;

    private string lightStar = "star";
    private string darkStar = "star_bg";
    //解锁所需钻石
    private int unLockDiamond = 50;

	public GameObject parentObj;
	public static string headTxt  = string.Empty;
	public static string iconName = string.Empty;
	public static string conditionTxt = "%";
	public static string totalStar = "%";
	public GameObject          prefabLevelIntrItemObj;
	public override void InitView ()
	{

        Debug.Log("star is:" + Global.CURR_SECTION_DEFINE.unlockStar + "total is:" + GetUseTotalStar()+"count is:"+Global.playerExtra.playerExtend.careerInfo.Count);
        // First throws when no career entry matches, so the empty catch leaves sectionInfo null
        // for a section with no record.
        try
        {
            sectionInfo = Global.playerExtra.playerExtend.careerInfo.Where(a => a.sectionId == Global.CURR_SECTIONDATA.sectionId).First();
        }
        catch (System.Exception)
        {
            
        }
        

        // Unlock is offered only when the required stars exceed the total and there is no record.
        // With unlockStar 30, a total of 25 and no record, Unlock shows; with a record or a total
        // of at least 30, Advance shows.
        if(Global.CURR_SECTION_DEFINE.unlockStar > GetUseTotalStar())
        {
            if(sectionInfo != null)
            {
                unLockObj.SetActive(false);
                advanceObj.SetActive(true);
            }
            else
            {
                unLockObj.SetActive(true);
                advanceObj.SetActive(false);
            }
        }
        else
        {
            unLockObj.SetActive(false);
            advanceObj.SetActive(true);
        }

        int star = GlobalUtil.getMaxStar(); 
        // A result of 5 shows the boss marker. Values 0..3 light that many stars; other values
        // leave the star sprites unchanged.
        if (star == 5)
        {
            bossObj.SetActive(true);
            starObj.SetActive(false);
        }
        else
        {
            bossObj.SetActive(false);
            starObj.SetActive(true);
            ShowStar(star);
        }
        lblSectionId.text = Global.CURR_SECTIONDATA.sectionId +"";

        // Kept in item so UnLockSection can hide its condition labels later.
        item = NGUITools.AddChild(parentObj, prefabLevelIntrItemObj);
        item.transform.localPosition = new Vector3(-70, -10, 0);

    }


    #region 关卡基本显示信息
    /// <summary>
    /// 显示基本的关卡信息
    /// </summary>
    public static string ShowInfo()
    {
        // Reset on every call because these static fields keep the previous section's text.
        headTxt = string.Empty;
        iconName = "%";
        conditionTxt = "%";
        totalStar = "%";
        string content = string.Empty;
            int step = Global.CURR_SECTION_DEFINE.step;
            int second = Global.CURR_SECTION_DEFINE.second;
            StageCondition data = Global.CURR_SECTIONDATA.stageCondition;

            // A step limit takes precedence over a time limit, and -1 means that limit is absent.
            if (step > -1)
            {
                headTxt = "[1d5091]在[-][f98633] " + step + "[-][1d5091] 步内[-]";
            }
            else if (second > -1)
            {
                headTxt = "[1d5091]在[-][f98633] " + second + "[-][1d5091] 秒内[-]";
            };

            // Stays 0 when the section has no NPC fighter; ShowInfoByContent skips field 4 when it
            // is 0.
            int npcId = 0;
            try
            {
                if (Global.CURR_SECTION_DEFINE != null && Global.CURR_SECTION_DEFINE.npcFighter != null)
                {
                    npcId = Global.CURR_SECTION_DEFINE.npcFighter.fighterId;
                }
            }
            catch (System.Exception)
            {
                
            }
            // The field order fixes each value's meaning in ShowInfoByContent: score, ice, iron,
            // pickupBomb, npcId. For example: "1200,-1,-1,-1,0".
            string condition = data.score + "," + data.ice + ',' + data.iron + "," + data.pickupBomb + "," + npcId;


            int unlockStar = Global.CURR_SECTION_DEFINE.unlockStar;

            SectionInfo sInfo = null;
            try
            {
                sInfo = Global.playerExtra.playerExtend.careerInfo.Where(a => a.sectionId == Global.CURR_SECTIONDATA.sectionId).First();
            }
            catch (System.Exception)
            {

            }
            // The unlock hint is cleared when the section has a record or enough stars. Otherwise,
            // with a positive unlockStar, it shows the required and current star totals.
            if (sInfo != null || unlockStar <= GetUseTotalStar())
            {
                conditionTxt = "%";
                totalStar = "%";
            }
            else if (unlockStar > 0)
            {
                conditionTxt = "%[169bce](累计评分达到[-] [f98633]" + unlockStar + "[-]      [169bce]才能挑战)[-]";
                totalStar = "%[169bce](当前拥有[-] [f98633]" + GetUseTotalStar() + "[-]      [169bce])[-]";
            }
            content = ShowInfoByContent(condition);
        

        return content;
    }


    private static string ShowInfoByContent(string content)
    {
        string temp = string.Empty;
        int contentNum = 0;
        // Each field that is not -1 overwrites temp and iconName, so only the last applicable
        // field is returned. For "1200,15,-1,-1,0" that is the ice text, since the zero NPC field
        // is skipped.
        for (int i = 0; i < content.Split(',').Length; i++)
        {
            contentNum = int.Parse(content.Split(',')[i]);
            if (contentNum != -1)
            {
                if (i == 0)
                {
                    iconName = "%";
                    temp = ShowString(4, contentNum);
                }
                else if (i == 1)
                {
                    iconName = "%ice";
                    temp = ShowString(0, contentNum);
                }
                else if (i == 2)
                {
                    iconName = "%chain";
                    temp = ShowString(1, contentNum);
                }
                else if (i == 3)
                {
                    iconName = "%fall";
                    temp = ShowString(2, contentNum);
                }
                else if (i == 4 && contentNum != 0)
                {
                    iconName = "%";
                    temp = ShowString(3, contentNum);

                }
            }
        }
        return temp;
    }

    private static string ShowString(int type, int num)
    {
        // Each result is headTxt plus the objective plus iconName, conditionTxt and totalStar;
        // only the score text (type 4) ends with a newline.
        string content = string.Empty;
        switch (type)
        {
            case 0: content = headTxt + "[1d5091]消除[-][f98633] " + num + "[-][1d5091] 个[-][f98633] 冰块[-]"; break;
            case 1: content = headTxt + "[1d5091]消除[-][f98633] " + num + "[-][1d5091] 个[-][f98633] 锁链[-]"; break;
            case 2: content = headTxt + "[1d5091]收集[-][f98633] " + num + "[-][1d5091] 个[-][f98633] 降落伞[-]"; break;
            // Here num is the NPC fighter id, turned back into a string for the name lookup.
            case 3: content = headTxt + "[1d5091]打败对手[-][f98633] " + GetNPCNameById(num.ToString()) + " [-]"; break;
            case 4: content = headTxt + "[1d5091]获得[-][f98633] 1[-][1d5091]星[[-][f98633]" + num + "[-][1d5091]]积分[-]\n"; break;
        }
        return content + iconName + conditionTxt + totalStar;
    }

    #endregion


    void BtnClickEventHandler(GameObject obj)
    {
        // Dispatches on the clicked GameObject's name, so the button names in the prefab must
        // match these cases.
        switch (obj.name)
        {
            case "allBtnClose":
                controller.DoMoveBack();
                break;
            case "BeginAdvance":

                UIManager.instance.NextMoudle(new UISkillSelectController());

                break;
            case "UnLock":
                if (Global.USER_DATA.diamond >= unLockDiamond)
                {
                    ReqBattle battle = new ReqBattle();
                    // The server reply goes to UnLockSection.
                    battle.UnlockSection(UnLockSection, Global.CURR_SECTIONDATA.sectionId);
                }
                else
                {
                    ServerListenerView.ShowMoneyNotEnoughtByStatic("10009");
                }
                break;
        }
    }

    /// <summary>
    /// 解锁关卡的方法，带服务器通信
    /// </summary>
    private void UnLockSection(PlayerExtend extra)
    {
        // Both global copies of the player's extra data are replaced, so later record and star
        // lookups see the unlocked section.
        Global.playerExtra.playerExtend = extra;
        Global.extra = extra;
        unLockObj.SetActive(false);
        advanceObj.SetActive(true);
        // Hides the condition labels on the item made in InitView, which must already exist.
        item.GetComponent<LevelInfoItemView>().lblTotalStar.gameObject.SetActive(false);
        item.GetComponent<LevelInfoItemView>().lblCondition.gameObject.SetActive(false);
        UIManager.instance.NextMoudle(new UISkillSelectController());
        
    }


    /// <summary>
    /// 图片显示星星级
    /// </summary>
    /// <param name="starNum">参数为0~3之间的的数字</param>
    private void ShowStar(int starNum)
    {
        switch(starNum)
        {
            case 0:
                spriteStar0.spriteName = darkStar;
                spriteStar1.spriteName = darkStar;
                spriteStar2.spriteName = darkStar;
                break;
            case 1:
                spriteStar0.spriteName = lightStar;
                spriteStar1.spriteName = darkStar;
                spriteStar2.spriteName = darkStar;
                break;
            case 2:
                spriteStar0.spriteName = lightStar;
                spriteStar1.spriteName = lightStar;
                spriteStar2.spriteName = darkStar;
                break;
            case 3:
                spriteStar0.spriteName = lightStar;
                spriteStar1.spriteName = lightStar;
                spriteStar2.spriteName = lightStar;
                break;
        }
        
    }

	public static string GetNPCNameById(string npcId) {
		string npcName = string.Empty;
		// The role id is the first digit of the NPC id: 3021 gives role 3.
		int roleId = int.Parse(npcId.Substring(0, 1));
		RoleInfoModel rim = UIRoleModel.getRoleInfo (roleId);
		npcName = rim.name;
		return npcName;
	}


    private static int GetRecordStarBySectionId(int sectionId)
    {
        List<SectionInfo> careerInfo;
        if (Global.extra == null)
        {
            careerInfo = Global.playerExtra.playerExtend.careerInfo;
        }
        else
        {
            careerInfo = Global.extra.careerInfo;
        }
        try
        {

            // Returns the first matching record's star count; when none matches, First throws and
            // the catch returns 0.
            SectionInfo sInfo = Global.playerExtra.playerExtend.careerInfo.Where(a => a.sectionId == sectionId).First();
            int star = sInfo.star;
            return star;
        }
        catch (System.Exception)
        {
            return 0;
        }
    }

    public static int GetUseTotalStar()
    {
        int toatl = 0;

        List<SectionInfo> secList = Global.playerExtra.playerExtend.careerInfo;
        // Sums stars over configured tiny sections whose type lacks the TYPE_FIGHT bit. Non-fight
        // sections 1 and 2 with records of 3 and 2 stars give 5.
        for (int i = 0; i < Global.SYS_CONFIG.tinySection.Count; i++)
        {
            if ((Global.SYS_CONFIG.tinySection[i].type & SectionDefine.TYPE_FIGHT) == 0)
            {
                toatl += GetTotalStarCount(secList, Global.SYS_CONFIG.tinySection[i]);
            }
        }
        return toatl;
    }

    private static int GetTotalStarCount(List<SectionInfo> sectionList, TinySectionDefine define)
    {
        int total = 0;
        // Every matching record is added, so duplicate entries for one section count more than
        // once.
        for (int i = 0; i < sectionList.Count; i++)
        {
            if (sectionList[i].sectionId == define.sectionId)
            {
                total += sectionList[i].star;
            }
        }
        return total;
    }

}
