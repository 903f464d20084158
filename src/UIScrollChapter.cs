//描述：地球章节界面脚本

using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class UIScrollChapter : MonoBehaviour
{
    #region 对象声明
    //返回按钮对象
    public GameObject backBtnObj;
    //解锁章节对象列表
    public List<GameObject> chapterObjList;
    //章节特效指定位置锚点
    public GameObject pointObj;
    //地球对象
    public GameObject earth;
    //移动到指定位置之后的对象
    private GameObject curObj;
    //缩放最远界限
    private float fartherDis;
    //当前自适应比例的距离缩放界限
    private float curDis;

    /// <summary>
    /// part is the ChapterPart the globe turns toward. otherPart is only used while hiding the
    /// other chapters.
    /// </summary>
    private ChapterPart part;
    private ChapterPart otherPart;

    private bool isRecived = false;
    /// <summary>
    /// Stays 0 until an open chapter is clicked.
    /// </summary>
    private int chosenChapterId;

    #endregion

    #region 属性声明
    //是否旋转标记
    private bool isRotate=true;
    //旋转速度
    private float speed=100;
    #endregion

    #region 委托声明

    /// <summary>
    /// Static event raised once section data for the chosen chapter arrives. UIScrollSection
    /// subscribes to it to redraw its sections.
    /// </summary>
    public static event delegate_selectChapter chapterClickEvent;//选择章节点击
    //章节选择
    public delegate void delegate_selectChapter();

    #endregion

    #region 方法声明

    void Start ()
    {
        // Resets the current section data to chapter 0, section 0 before the first chapter is
        // shown.
        Global.CURR_SECTIONDATA = new SectionData(0, 0);
        DisplayChapter();
        Debug.Log(Global.playerExtra.playerExtend.maxChapter + "------" + Global.playerExtra.playerExtend.maxSection);
        // The index is min(maxChapter, list count) - 1. For example, maxChapter 3 with 5 chapter
        // objects gives index 2. maxChapter must be at least 1, or the index is -1 and throws.
        curObj =
            chapterObjList[(Global.playerExtra.playerExtend.maxChapter<chapterObjList.Count?Global.playerExtra.playerExtend.maxChapter:chapterObjList.Count) - 1];
        part = curObj.GetComponent<ChapterPart>();
        part.buildBg.SetActive(true);
        part.headObj.SetActive(true);
        part.headSprite.spriteName = Jump.GetHeadById(Global.USER_DATA.head);
	}
	
	void Update ()
    {
        if (isRotate)
        {
            // Turns the globe about z at speed degrees per second, independent of frame rate,
            // until the target chapter is within 0.65 units of the anchor.
            if (Mathf.Abs(Vector3.Distance(curObj.transform.position, pointObj.transform.position))>0.65f)
            {
                earth.transform.Rotate(new Vector3(0, 0, speed * Time.deltaTime));
            }
            else
            {
                isRotate = false;
                part.headObj.SetActive(true);
                // chosenChapterId stays 0 until an open chapter is clicked, so the first stop after Start
                // only shows the head and requests nothing.
                if (chosenChapterId!=0)
                {
                   ReqBattle reqBattle=new ReqBattle();
                   // GetChapterInfo receives the section list when the query returns.
                   reqBattle.QuerySectionInfo(GetChapterInfo,chosenChapterId);
                }
            }
        }
    }

    private IEnumerator GoToSection()
    {
        yield return new WaitForSeconds(0.5f);
        UIManager.instance.NextMoudle(new SectionController());
    }

    /// <summary>
    /// 章节选择点击 -> 显示下一级关卡对象
    /// </summary>
    private void ChapterClick(GameObject obj)
    {
        // Object names have the form "x|n", with the chapter id after the bar. Global.extra is
        // used in place of playerExtra whenever it is set.
        int clickId = int.Parse(obj.name.Split('|')[1]);
        int maxChapter=Global.extra ==null?Global.playerExtra.playerExtend.maxChapter:Global.extra.maxChapter;
        // A locked chapter only opens the not-open prompt. The selection and rotation stay as they
        // were.
        if (maxChapter<clickId)
        {
            UINoOpen.Ins.Open();
            return;
        }
        chosenChapterId = clickId;

        Global.CURR_SECTIONDATA = new SectionData(chosenChapterId, 0);
        IsLandMenu.GetInstance().GetChapterId(chosenChapterId);
        //列表所选中章节转换为当前章节对象
        curObj = obj;

        // The chapter is matched by object name. The clicked chapter shows its building
        // background, and every other chapter hides its background and head. The clicked head is
        // turned on in Update when the globe stops.
        foreach (var item in chapterObjList)
        {
            if (item.name.Equals(obj.name))
            {
                part = item.GetComponent<ChapterPart>();
                part.buildBg.SetActive(true);
                part.headSprite.spriteName = Jump.GetHeadById(Global.USER_DATA.head);
            }
            else
            {
                otherPart = item.GetComponent<ChapterPart>();
                otherPart.buildBg.SetActive(false);
                otherPart.headObj.SetActive(false);
                otherPart.headSprite.spriteName = Jump.GetHeadById(Global.USER_DATA.head);
                
            }
        }

        //开始转动
        isRotate = true;
    }
    private void GetChapterInfo(List<SectionDefine> define)
    {
        // Stores the chapter's sections, then switches to SectionController after 0.5 seconds. The
        // event fires at once, before that delay ends.
        Global.CHAPTER_DATA = define;
        StartCoroutine(GoToSection());
        if (chapterClickEvent != null)
        {
            chapterClickEvent();
            Debug.Log("事件触发了！");
        }

    }
    /// <summary>
    /// 返回按钮点击
    /// </summary>
    private void BackBtnClick(GameObject obj)
    {
        IsLandMenu.GetInstance().instanceControl.DoMoveBack();
    }


    /// <summary>
    /// 显示解锁关卡
    /// </summary>
    private void DisplayChapter()
    {
        // A chapter is shown while its id minus 1 is no more than the configured maximum. For
        // example, maxChapter 3 shows ids up to 4.
        int maxChapter = Global.SYS_CONFIG.maxChapter;

        foreach (var item in chapterObjList)
        {
            if (maxChapter < int.Parse(item.name.Split('|')[1]) - 1)
            {
                item.SetActive(false);
            }
            else
            {
                item.SetActive(true);
            }
        }
    }




    #endregion
}
