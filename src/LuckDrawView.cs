/*
 * Lets the player draw a random skill. LuckDraw disables both buttons and starts RandomSkills.
 * After one second, RandomSkills picks a random entry from SkillData.getSkillName, shows it,
 * switches the buttons to the "again"/"this" sprites and re-enables them in the AFTERDRAW state.
 * CancelOrOk either leaves without a result (before a draw, clearing onBack) or stores the drawn
 * skill on the controller and leaves. Back passes the drawn index to onBack when one is set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LuckDrawView : MonoBehaviour 
{
    public UISprite butCancelOrOk;
    public UISprite butLuckDraw;
    public UILabel labInstructions;
    public UISprite spDic;
    public LuckDrawController luckDrawCon;
    LuckDrawState luckDrawState;
    /// <summary>
    /// Stays -1 until the first draw finishes; after that it is an index into the skill-name list.
    /// </summary>
    public int skills = -1;
    SkillData tempSkillData = new SkillData();

	public void InitView ()
	{
        
	}
    IEnumerator RandomSkills()
    {
        yield return new WaitForSeconds(1.0f);
        List<string> skillList = SkillData.getSkillName();
        // The int overload of Range excludes the upper bound, so the index is 0..Count-1. With an
        // empty list the indexing below throws.
        skills = UnityEngine.Random.Range(0, skillList.Count);
        tempSkillData.skillName = skillList[skills];

        labInstructions.text = "当前技能是" + tempSkillData.skillName;
        luckDrawState = LuckDrawState.AFTERDRAW;
        SetIsEnabled(true);
        spDic.spriteName = tempSkillData.skillName;
        butLuckDraw.spriteName = "again";
        butLuckDraw.GetComponent<UIButton>().normalSprite = "again";
        butCancelOrOk.spriteName = "this";
        butCancelOrOk.GetComponent<UIButton>().normalSprite = "this";
    }
    public void RandomSkillsed(List<int> list)
    {
        foreach (int no in list)
        {
            print(no);
        }
    }

    public void LuckDraw()
    {
        SetIsEnabled(false);
        // The first press moves from BEFORE_DRAW to DRAWING; a second press after a result returns to the
        // dice sprites before drawing again.
        if (luckDrawState == LuckDrawState.BEFORE_DRAW)
        {
            luckDrawState = LuckDrawState.DRAWING;
        }
        if (luckDrawState == LuckDrawState.AFTERDRAW)
        {
            butLuckDraw.spriteName = "luckdraw";
            butCancelOrOk.spriteName = "cancel";
            spDic.spriteName = "dice";
            luckDrawState = LuckDrawState.BEFORE_DRAW;
        }
        StartCoroutine(RandomSkills());
    }
    void SetIsEnabled(bool isEnabl)
    {
        butLuckDraw.GetComponent<UIButton>().isEnabled = isEnabl;
        butCancelOrOk.GetComponent<UIButton>().isEnabled = isEnabl;
    }
    public void CancelOrOk()
    {
        // In the DRAWING state neither branch runs, so the press does nothing.
        if (luckDrawState == LuckDrawState.BEFORE_DRAW)
        {
            // Clearing onBack means Back does not report a skill on cancel.
            luckDrawCon.onBack = null;
            Back();
        }
        if (luckDrawState == LuckDrawState.AFTERDRAW)
        {
           
            luckDrawCon.skillData = tempSkillData;
            Back();
        }
    }
    public void Back()
    {
        if (luckDrawCon.onBack != null)
        {
            luckDrawCon.onBack(skills);
        }
        luckDrawCon.DoMoveBack();
        Destroy(gameObject);
    }
    public void BackNothing()
    {
        // Leaves without calling onBack. The controller's DoDestory removes this panel.
        luckDrawCon.DoMoveBack();
    }
}
