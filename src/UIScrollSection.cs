//描述：卷轴滚动脚本

using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIScrollSection : MonoBehaviour
{
    /// <summary>
    /// Sprite names: starName for earned stars, selectStarName for the current section,
    /// passStarName for cleared ones and notPassStarName for locked ones.
    /// </summary>
    private string starName = "spot_star";
    private string selectStarName = "spot_2";
    private string passStarName = "spot_1";
    private string notPassStarName = "spot_3";

    #region 对象声明
    //向上卷轴按钮对象
    public GameObject upBtn;
    //向下卷轴按钮对象
    public GameObject downBtn;
    //widget组件
    public UIPanel panel;
    //卷轴控件Sprite
    private UISprite uiSprite;
    //卷轴控件Sprite高度
    private float spriteHeight;
    //卷轴控件单列高度
    private float panelHeight;
    //卷轴控件limitY
    private float limitYValue;
    //关卡对象数组
    public GameObject[] sectionObjs;
    //返回按钮对象
    public GameObject backBtnObj;
    public UIIsLandMenuControl control;
    /// <summary>
    /// Set in ResertPosition and again in SectionClick. DisplayerSection reads them.
    /// </summary>
    private int maxSectionId; 
    private int maxChapterId; 
    #endregion


    #region 方法声明

    /// <summary>
    /// The order matters: ResertPosition reads uiSprite's height and sets maxSectionId and
    /// maxChapterId, which DisplayerSection then reads.
    /// </summary>
    void Start()
    {
        uiSprite = gameObject.GetComponent<UISprite>();
        ResertPosition();
        DisplayerSection();
        // The event is static, so OnDestroy removes this handler again.
        UIScrollChapter.chapterClickEvent += RefreshSection;
    }

    private void RefreshSection()
    {
        DisplayerSection();
    }
    /// <summary>
    /// The up button hides at y &lt;= -limitYValue and the down button at y &gt;= limitYValue, and
    /// both show in between. With a limit of 0, y = 0 hides both.
    /// </summary>
    private void OnDragOutEvent()
    {
        //利用limitYValue判断是否移动到顶端或者底端然后隐藏按钮
        upBtn.SetActive(true);
        downBtn.SetActive(true);

        if (gameObject.transform.localPosition.y <= -limitYValue)
        {
            upBtn.SetActive(false);
        }
        if (gameObject.transform.localPosition.y >= limitYValue)
        {
            downBtn.SetActive(false);
        }
    }

    /// <summary>
    /// 关卡点击事件
    /// </summary>
    private void SectionClick(GameObject obj)
    {
        // The chained assignment writes the max chapter into lastTimeSectionId as well as
        // maxChapterId.
        maxChapterId = IsLandMenu.GetInstance().lastTimeSectionId = Global.extra == null ? Global.playerExtra.playerExtend.maxChapter : Global.extra.maxChapter;
        maxSectionId = Global.extra == null ? Global.playerExtra.playerExtend.maxSection : Global.extra.maxSection;
        int currIndex = int.Parse(obj.name.Split('|')[1]);
        // Only the player's furthest chapter locks sections. For example, with max chapter 2 and
        // max section 4, clicking section 5 in chapter 2 opens the prompt, but in chapter 1 it
        // goes ahead.
        if (Global.CURR_SECTIONDATA.chapterId==(Global.extra == null ? Global.playerExtra.playerExtend.maxChapter : Global.extra.maxChapter)&&currIndex>maxSectionId)
        {
            UINoOpen.Ins.Open();
            return;
        }
        foreach (var item in sectionObjs)
        {
            //得到object对象名中的索引值
            int index = int.Parse(item.name.Split('|')[1]);
            UISprite sprite = item.GetComponent<UISprite>();

            // In an earlier chapter every section is marked cleared. In the furthest chapter,
            // sections up to maxSectionId are cleared and later ones locked. The clicked section
            // is then marked selected.
            if (Global.CURR_SECTIONDATA.chapterId < maxChapterId)
            {
                sprite.spriteName = passStarName;
            }
            else
            {
                if (index <= maxSectionId)
                {
                    sprite.spriteName = passStarName;
                }
                else
                {
                    sprite.spriteName = notPassStarName;
                }
                
            }
        }
        //指定obj显示图片为选中
        obj.GetComponent<UISprite>().spriteName = selectStarName;

        Global.CURR_SECTIONDATA = new SectionData(Global.CURR_SECTIONDATA.chapterId, currIndex);

        // Passes the furthest section id, not the clicked one.
        IsLandMenu.GetInstance().GetSectionId(maxSectionId);           
        // Replaces the data set just above. If GetByIndex gives null, the error below is logged
        // instead of opening the intro.
        Global.CURR_SECTIONDATA = SectionData.GetByIndex(currIndex);

        if (IsLandMenu.GetInstance().sectionInfo != null)
        {
            // The clicked section's stars; a section with no entry has 0.
            IsLandMenu.GetInstance().starForThisSection = IsLandMenu.GetInstance().sectionInfo.Where(a => a.sectionId == currIndex).Select(a => a.star).FirstOrDefault();
        }

        if (Global.CURR_SECTIONDATA != null)
        {
            UIManager.instance.NextMoudle(new UILevelIntroControl());
        }
        else
        {
            Debug.LogError("关卡信息为空！");
        }
    }

    /// <summary>
    /// 返回按钮点击事件
    /// </summary>
    private void BackBtnClick(GameObject obj)
    {
        // Back buttons are named "x|Section". Any other suffix does nothing.
        string name = obj.name.Split('|')[1];

        switch (name)
        {                
            case "Section":
                IsLandMenu.GetInstance().HideSection();
                IsLandMenu.GetInstance().ShowChapter();
                break;
        }
    }

    /// <summary>
    /// 卷轴复位
    /// </summary>
    private void ResertPosition()
    {
        spriteHeight = uiSprite.height;
        panelHeight = panel.height;
              
        // Half the height difference gives the scroll range. For example, a sprite of 1000 and a
        // panel of 400 give a limit of 300, so y stays between -300 and 300.
        limitYValue = spriteHeight / 2 - panelHeight / 2 ;

        // Both lines write lastTimeSectionId, so it ends up holding the max chapter, not the max
        // section.
        maxSectionId= IsLandMenu.GetInstance().lastTimeSectionId = Global.extra == null ? Global.playerExtra.playerExtend.maxSection : Global.extra.maxSection;
        maxChapterId = IsLandMenu.GetInstance().lastTimeSectionId = Global.extra == null ? Global.playerExtra.playerExtend.maxChapter : Global.extra.maxChapter;
      
        // When isMaxThan is set, the chapter comes from IsLandMenu and every section counts as
        // unlocked.
        if (IsLandMenu.GetInstance().isMaxThan)
        {
           maxChapterId= IsLandMenu.GetInstance().maxChapter;
           maxSectionId = sectionObjs.Length;
        }

        // Centers the furthest section by moving the scroll opposite to its y, clamped to plus or
        // minus the limit. For example, a section at y = 120 with a limit of 300 puts the scroll
        // at -120.
        if (gameObject.name.Equals("Section")&&IsLandMenu.GetInstance().lastTimeSectionId!=0)
        {
            // maxSectionId must be between 1 and sectionObjs.Length, or this index is out of
            // range.
            Vector3 sectionV3 = sectionObjs[maxSectionId - 1].transform.localPosition;
            if (sectionV3.y >= limitYValue)
            {
                gameObject.transform.localPosition = new Vector3(0, -limitYValue,0);
            }
            else if (sectionV3.y <= -limitYValue)
            {
                gameObject.transform.localPosition = new Vector3(0, limitYValue,0);
            }
            else
            {
                gameObject.transform.localPosition = new Vector3(0, -sectionV3.y,0);
            }

        }
        else
        {
            print(string.Format("{0}:{1}:{2}", spriteHeight, panelHeight, limitYValue));
            // Otherwise the scroll starts at +limitYValue.
            gameObject.transform.localPosition = new Vector3(0, limitYValue,0);
        }

    }

    /// <summary>
    /// 显示次页面
    /// </summary>
    private void DisplayerSection()
    {
        List<SectionInfo> sectionInfo= Global.extra == null ? Global.playerExtra.playerExtend.careerInfo : Global.extra.careerInfo;
        int currSectionNum = maxSectionId;

        // In an earlier chapter, the section with index 10 is marked selected and all others
        // cleared.
        if (Global.CURR_SECTIONDATA.chapterId < maxChapterId)//游戏中正常有值的章节大于变量中的章节Id
        {
            foreach (var item in sectionObjs)
            {
                if (int.Parse(item.name.Split('|')[1]) == 10)
                {
                    item.GetComponent<UISprite>().spriteName = selectStarName;
                }
                else
                {
                    item.GetComponent<UISprite>().spriteName = passStarName;                   
                }
                GetStarByChapterAndSection(Global.extra == null ? Global.playerExtra.playerExtend.careerInfo : Global.extra.careerInfo, item);
            }
        }
        else
        {
            // In the furthest chapter, the section equal to maxSectionId is selected, lower ones
            // are cleared and higher ones locked.
            foreach (var item in sectionObjs)
            {
                //得到object对象名中的索引值
                int index = int.Parse(item.name.Split('|')[1]);
                if (index == currSectionNum)
                    {
                        item.GetComponent<UISprite>().spriteName = selectStarName;
                    }
                    else if (index < currSectionNum)
                    {
                        item.GetComponent<UISprite>().spriteName = passStarName;
                    }
                    else
                    {
                        item.GetComponent<UISprite>().spriteName = notPassStarName;
                    }
                GetStarByChapterAndSection(Global.extra==null ? Global.playerExtra.playerExtend.careerInfo : Global.extra.careerInfo,item);
            }
        }

    }
    /// <summary>
    /// The object needs children named star1, star2 and star3. A starNum outside 0 to 3 leaves the
    /// sprites unchanged.
    /// </summary>
    private void Show(int starNum,GameObject obj)
    {
        UISprite sprite1 = obj.transform.FindChild("star1").GetComponent<UISprite>();
        UISprite sprite2 = obj.transform.FindChild("star2").GetComponent<UISprite>();
        UISprite sprite3 = obj.transform.FindChild("star3").GetComponent<UISprite>();

        switch (starNum)//分数决定显示星星的数量
        {
            case 0:
                sprite1.spriteName = string.Empty;
                sprite2.spriteName = string.Empty;
                sprite3.spriteName = string.Empty;
                break;
            case 1:
                sprite1.spriteName = starName;
                sprite2.spriteName = string.Empty;
                sprite3.spriteName = string.Empty;
                break;
            case 2:
                sprite1.spriteName = starName;
                sprite2.spriteName = starName;
                sprite3.spriteName = string.Empty;
                break;
            case 3:
                sprite1.spriteName = starName;
                sprite2.spriteName = starName;
                sprite3.spriteName = starName;
                break;
        }
    }

    private void OnDestroy()
    {
        UIScrollChapter.chapterClickEvent -= RefreshSection;
    }
    /// <summary>
    /// The last entry with a matching sectionId wins. A section with no entry shows 0 stars.
    /// </summary>
    private void GetStarByChapterAndSection(List<SectionInfo> sectionInfo, GameObject obj)
    {
        int star = 0;
        int currIndex = 0;
        int sectionId = int.Parse(obj.name.Split('|')[1]);
        for (int i = 0; i < sectionInfo.Count; i++)
        {
            currIndex = sectionInfo[i].sectionId;
            if (sectionId == currIndex)
            {
                star = sectionInfo[i].star;
            }
        }
        Show(star, obj);
    }
    #endregion
}
