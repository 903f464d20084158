/*
 * Result screen view. InitView makes sure Global.CURR_BALANCEDATA exists, copies its widgets into
 * the shared BalanceInstance and lets that instance lay out the screen. It then wires the back and
 * retry/next buttons.
 */
using UnityEngine;

public class UIBalance : BaseView
{
    public GameObject sliderObj;

    public GameObject restartChallengeOrNextObj;

    public GameObject backBtnObj;

    public UISprite ResultTipSprite;

    public UISprite personSprite;
    BalanceInstance balanceControl;

    public UILabel lblPoint;

    // Use this for initialization
    public override void InitView()
    {
        // With no result set, the result data defaults to a PVP failure with level 1 before the screen is filled.
        if (Global.CURR_BALANCEDATA == null)
            Global.CURR_BALANCEDATA = new BalanceData(BalanceType.PVPFailure, 1, false, 0f, 0f);
        // The instance is shared, so these assignments replace any widget references left by an
        // earlier result screen.
        this.balanceControl = BalanceInstance.GetInstance();
        this.balanceControl.sliderObj = this.sliderObj;
        this.balanceControl.restartChallengeOrNextObj = this.restartChallengeOrNextObj;
        this.balanceControl.backBtnObj = this.backBtnObj;
        this.balanceControl.ResultTipSprite = this.ResultTipSprite;
        this.balanceControl.personSprite = personSprite;
        this.balanceControl.labelPoint = lblPoint;
        this.balanceControl.CloneBalanceUI(base.gameObject);

        UIEventListener.Get(backBtnObj).onClick += BackBtnClick;
        UIEventListener.Get(restartChallengeOrNextObj).onClick += restartChallengeOrNextBtnClick;
    }

    void BackBtnClick(GameObject obj)
    {
        // Destroy is deferred to the end of the frame, so the following call still runs.
        Destroy(gameObject);
        this.balanceControl.BackBtnClick();
    }
    void restartChallengeOrNextBtnClick(GameObject obj)
    {
        this.balanceControl.TryAgainOrNextBtnClick();
    }

}
