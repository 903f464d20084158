/*
 * Keeps the result screen's widget references and result data in one lazily created shared object
 * that is not a component. UIBalance copies its widgets into the shared object, and CloneBalanceUI
 * then sets the score label, the slider and the title and button sprites from balanceType.
 */
using UnityEngine;

public class BalanceInstance
{
    public GameObject prefabBalanceObj;

    public GameObject sliderObj;

    public float sliderValue;

    public GameObject restartChallengeOrNextObj;

    public GameObject backBtnObj;

    public UISprite ResultTipSprite;

    public UILabel labelPoint;

    public float getPoints;

    public UISprite personSprite;

    public string personName;

    public int roleId;

    public BalanceType balanceType;

    public bool isLastLevel;

    private static BalanceInstance instance;

    /// <summary>
    /// Creates the instance on the first call and returns that same instance afterwards. Its fields
    /// outlive any one screen, so values set for an earlier result stay until they are overwritten.
    /// </summary>
    public static BalanceInstance GetInstance()
    {
        if (BalanceInstance.instance == null)
        {
            BalanceInstance.instance = new BalanceInstance();
        }
        return BalanceInstance.instance;
    }

    /// <summary>
    /// Showing the slider also sets its value to sliderValue. Hiding the slider leaves its value
    /// untouched.
    /// </summary>
    public void ShowSliderAndValue(bool flag)
    {
        if (flag)
        {
            this.sliderObj.SetActive(true);
            this.sliderObj.GetComponent<UISlider>().value = this.sliderValue;
        }
        else
        {
            this.sliderObj.SetActive(false);
        }
    }

    /// <summary>
    /// Requires labelPoint, sliderObj, restartChallengeOrNextObj and ResultTipSprite to be assigned
    /// before the call.
    /// </summary>
    public void CloneBalanceUI(GameObject parent)
    {
        this.ShowPersonByName();
        // Concatenation turns the float into its text, so 12.5 shows as "12.5".
        this.labelPoint.text = this.getPoints + string.Empty;
        // On a PVE success at the last level the retry/next button is hidden. The switch below
        // still sets that button's sprite.
        if (this.balanceType == BalanceType.PVESuccess && this.isLastLevel == true)
        {
            this.restartChallengeOrNextObj.SetActive(false);
        }
        // Both failure types hide the slider and use the failure title and retry sprites. Both
        // success types show the slider with the success and next sprites. Any other BalanceType
        // leaves the widgets unchanged.
        switch (this.balanceType)
        {
            case BalanceType.PVPFailure:
            case BalanceType.PVEFailure:
                this.ShowSliderAndValue(false);
                this.ResultTipSprite.spriteName = "title_failure";
                this.restartChallengeOrNextObj.GetComponent<UISprite>().spriteName = "button_again";
                break;
            case BalanceType.PVPSuccess:
            case BalanceType.PVESuccess:
                this.ShowSliderAndValue(true);
                this.ResultTipSprite.spriteName = "title_success";
                this.restartChallengeOrNextObj.GetComponent<UISprite>().spriteName = "button_next";
                break;
        }
    }

    public void TryAgainOrNextBtnClick()
    {
        switch (this.balanceType)
        {
            case BalanceType.PVPFailure:
            case BalanceType.PVEFailure:

                break;
            case BalanceType.PVPSuccess:
            case BalanceType.PVESuccess:

                break;
        }
    }

    public void BackBtnClick()
    {
        Debug.Log("event of back btn click");
    }

    public void ShowPersonByName()
    {
    }

    private void ShowPersonByRoleId(int roleId)
    {
        if (roleId == 0)
        {
            this.personName = string.Empty;
        }
    }
}
