/*
 * Runs the achievement panel's tab bar. Each of the four tabs sets which of the four pages is at
 * full scale and which tab and background sprites look highlighted. The left and right buttons
 * slide the row of tab buttons. CreateAchievement instances also turn the tab colliders off and on
 * and increment count, which decides when the All page is shown.
 */
using UnityEngine;

public class UIAchievementView : BaseView
{
    public GameObject tabAllObj;
    public GameObject tabPersonObj;
    public GameObject tabPveObj;
    public GameObject tabPvpObj;
    public GameObject allObj;
    public GameObject personObj;
    public GameObject pveObj;
    public GameObject pvpObj;
    /// <summary>
    /// Number of achievement lists that have finished loading. CreateAchievement shows the All page
    /// when this reaches 4.
    /// </summary>
    public int count;

    public UISprite leftSprite;
    public UISprite rightSprite;

    public GameObject btnParent;
    /// <summary>
    /// Tab backgrounds: index 0 is All, 1 is Person, 2 is PVE and 3 is PVP, matching
    /// ShowInfoByName.
    /// </summary>
    public UISprite[] spriteArr;
    private TweenPosition tp;

    /// <summary>
    /// Each pair gives the sprite for the dimmed state and the sprite for the highlighted state.
    /// </summary>
    string darkBg = "btn_04";
    string normalBg = "btn_green_2";
    string darkName = "btn_triangle_1";
    string normalName = "btn_triangle";
    private Vector3 hiddenScale = new Vector3(0.001f, 0.001f, 0.001f);
    private Vector3 shownScale = new Vector3(1, 1, 1);
    string darkAll = "word_04";
    string normalAll = "word_04_1";
    string darkPVE = "word_03";
    string normalPVE = "word_03_1";
    string darkPVP = "word_02";
    string normalPVP = "word_02_1";
    string darkPerson = "word_01";
    string normalPerson = "word_01_1";

    // Use this for initialization
    void Start()
    {
        // Matches the "left" state of LeftRightBtnClick, where the button row sits at x = 0.
        leftSprite.spriteName = darkName;
        rightSprite.spriteName = normalName;
    }

    public override void InitView()
    {

    }

    void BackMainBtn(GameObject obj)
    {
        this.controller.DoMoveBack();
    }


    void ToggleClick(GameObject obj)
    {
        this.ShowInfoByName(obj);
    }

    void ShowBtnEnabled()
    {
        this.tabAllObj.GetComponent<BoxCollider>().enabled = false;
        this.tabPersonObj.GetComponent<BoxCollider>().enabled = false;
        this.tabPveObj.GetComponent<BoxCollider>().enabled = false;
        this.tabPvpObj.GetComponent<BoxCollider>().enabled = false;
    }

    /// <summary>
    /// Needs an Animation component on obj. ChangeBg first dims every background, then one case
    /// brightens its own. A name outside All, PVE, PVP and Person leaves every background dim and
    /// the pages unchanged.
    /// </summary>
    void ShowInfoByName(GameObject obj)
    {
        ChangeBg();
        obj.GetComponent<Animation>().Play();
        string name = obj.name;
        switch (name)
        {
            case "All":
                this.tabAllObj.GetComponent<UISprite>().spriteName = normalAll;
                this.tabPveObj.GetComponent<UISprite>().spriteName = darkPVE;
                this.tabPvpObj.GetComponent<UISprite>().spriteName = darkPVP;
                this.tabPersonObj.GetComponent<UISprite>().spriteName = darkPerson;
                this.spriteArr[0].spriteName = normalBg;
                this.pveObj.transform.localScale = hiddenScale;
                this.pvpObj.transform.localScale = hiddenScale;
                this.personObj.transform.localScale = hiddenScale;
                this.allObj.transform.localScale = shownScale;
                break;
            case "PVE":
                this.spriteArr[2].spriteName = normalBg;
                this.tabAllObj.GetComponent<UISprite>().spriteName = darkAll;
                this.tabPveObj.GetComponent<UISprite>().spriteName = normalPVE;
                this.tabPvpObj.GetComponent<UISprite>().spriteName = darkPVP;
                this.tabPersonObj.GetComponent<UISprite>().spriteName = darkPerson;
                this.pveObj.transform.localScale = shownScale;
                this.pvpObj.transform.localScale = hiddenScale;
                this.personObj.transform.localScale = hiddenScale;
                this.allObj.transform.localScale = hiddenScale;
                break;
            case "PVP":
                this.spriteArr[3].spriteName = normalBg;
                this.tabAllObj.GetComponent<UISprite>().spriteName = darkAll;
                this.tabPveObj.GetComponent<UISprite>().spriteName = darkPVE;
                this.tabPvpObj.GetComponent<UISprite>().spriteName = normalPVP;
                this.tabPersonObj.GetComponent<UISprite>().spriteName = darkPerson;
                this.pveObj.transform.localScale = hiddenScale;
                this.pvpObj.transform.localScale = shownScale;
                this.personObj.transform.localScale = hiddenScale;
                this.allObj.transform.localScale = hiddenScale;
                break;
            case "Person":
                this.spriteArr[1].spriteName = normalBg;
                this.tabAllObj.GetComponent<UISprite>().spriteName = darkAll;
                this.tabPveObj.GetComponent<UISprite>().spriteName = darkPVE;
                this.tabPvpObj.GetComponent<UISprite>().spriteName = darkPVP;
                this.tabPersonObj.GetComponent<UISprite>().spriteName = normalPerson;
                this.pveObj.transform.localScale = hiddenScale;
                this.pvpObj.transform.localScale = hiddenScale;
                this.personObj.transform.localScale = shownScale;
                this.allObj.transform.localScale = hiddenScale;
                break;
        }
    }


    /// <summary>
    /// "left" slides the row to x = 0 and "right" slides it to x = -135 over 0.5 seconds. Each also
    /// swaps the arrow sprites. Any other name only plays the animation.
    /// </summary>
    public void LeftRightBtnClick(GameObject obj)
    {
        obj.GetComponent<Animation>().Play();
        string name = obj.name;
        switch (name)
        {
            case "left":
                this.leftSprite.spriteName = darkName;
                this.rightSprite.spriteName = normalName;
                this.tp = TweenPosition.Begin(this.btnParent, 0.5f, new Vector3(0f, 0f, 0f));
                break;
            case "right":
                this.leftSprite.spriteName = normalName;
                this.rightSprite.spriteName = darkName;
                this.tp = TweenPosition.Begin(this.btnParent, 0.5f, new Vector3(-135f, 0f, 0f));
                break;
        }
    }

    void ChangeBg()
    {
        for (int i = 0; i < this.spriteArr.Length; i++)
        {
            this.spriteArr[i].spriteName = darkBg;
        }
    }
}
