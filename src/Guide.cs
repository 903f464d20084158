/*
 * Shows the tutorial for the current section when UIGuideView sets isShowGuide, and otherwise
 * destroys its own GameObject at once. While the guide is open, every script on objects tagged
 * InMainGame is disabled and a fixed set of board stars starts hinting. The guide's CloseGuide
 * event calls CloseGuideBook, which unsubscribes and turns those scripts back on. guideStars is
 * created in Start, so CleanGuideStars needs Start to have run first.
 */
using UnityEngine;
using System.Collections.Generic;

public class Guide : MonoBehaviour
{
    public Stage stage;

    public List<Star> guideStars;

    // Use this for initialization
    void Start()
    {
        guideStars = new List<Star>();
        ShowGuideBook();
    }

    void ShowGuideBook()
    {        
        UIGuideView.GuideHandler();

        if (!UIGuideView.isShowGuide)
        {
            Debug.Log("no");
            Destroy(gameObject);
            return;
        }
        Debug.Log("yes");
        MakeGuideStars();
        UIGuideView.CloseGuide += CloseGuideBook;
        GameTool.DisableMonoScriptByTag("InMainGame");
    }

    void CloseGuideBook(bool b)
    {
        UIGuideView.CloseGuide -= CloseGuideBook;
        GameTool.EnableMonoScriptByTag("InMainGame");
    }

    private void MakeGuideStars()
    {

        int guidePage = 0;

        // Section ids 1 to 5 keep their number as the page, 11 maps to 6 and 21 to 7; any other
        // section leaves page 0, which, like page 3, has no case and adds no stars.
        switch (Global.CURR_SECTIONDATA.sectionId)
        {
            case 1:
            case 2:
            case 3:
            case 4:
            case 5:
                guidePage = Global.CURR_SECTIONDATA.sectionId;
                break;
            case 11:
                guidePage = 6;
                break;
            case 21:
                guidePage = 7;
                break;
        }

        switch (guidePage)
        {
            case 1:
                // Indices are [row][col], as in MakeLastShot; for example, section 11 gives page
                // 6, which lights (3,2), (4,3) and (3,4).
                guideStars.Add(stage.stars[3][2]);
                guideStars.Add(stage.stars[4][3]);
                guideStars.Add(stage.stars[3][4]);
                break;
            case 2:
                guideStars.Add(stage.stars[3][2]);
                guideStars.Add(stage.stars[4][3]);
                guideStars.Add(stage.stars[3][4]);
                break;
            case 4:
                guideStars.Add(stage.stars[3][2]);
                guideStars.Add(stage.stars[4][3]);
                guideStars.Add(stage.stars[3][4]);
                guideStars.Add(stage.stars[3][5]);
                break;
            case 5:
                guideStars.Add(stage.stars[3][2]);
                guideStars.Add(stage.stars[4][3]);
                guideStars.Add(stage.stars[3][4]);
                break;
            case 6:
                guideStars.Add(stage.stars[3][2]);
                guideStars.Add(stage.stars[4][3]);
                guideStars.Add(stage.stars[3][4]);
                break;
            case 7:
                guideStars.Add(stage.stars[1][2]);
                guideStars.Add(stage.stars[0][3]);
                guideStars.Add(stage.stars[1][4]);
                break;
        }

        for (int i = 0; i < guideStars.Count; i++)
        {
            Star star = guideStars[i];
            star.StartHint();
            // isOnHint is set only when at least one star was added.
            stage.isOnHint = true;

        }
    }

    public void CleanGuideStars()
    {
        guideStars.Clear();
    }
}
