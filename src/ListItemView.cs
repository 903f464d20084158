/*
 * One opponent row in the PvP list, plus the mask shown while a challenge cannot start. InitView
 * fills the labels from an OppPlayer. Challenge disables the button and asks the server to lock
 * that opponent. ToShowLockFighter handles the reply: it either stores the fight data and opens
 * the PvP skill window, or opens the mask with a countdown of `time` seconds. When the countdown
 * ends, CloseMask removes the timer and requests a fresh list. ListMask registers with UIMask
 * while it is shown.
 */
using UnityEngine;

public class ListItemView : MonoBehaviour 
{
    public UILabel labRank = null;
    public UILabel labName = null;
    public UILabel labCoin = null;
    public UISprite headBrold;
    public UISprite head;
    public ListMask mask;
    public UIToggle toggle = null;
    public ListController listController = null;
    public UIButton button = null;
    public GameObject coin;
    public GameObject arrowObj;
    public GameObject remindObj;
    OppPlayer oppPlayer;
    /// <summary>
    /// Seconds the mask stays open after a failed challenge before the list is refreshed.
    /// </summary>
    public int time = 3;
    public void InitView(OppPlayer op)
    {
        this.oppPlayer = op;
        labRank.text = op.rank.ToString();
        labName.text = op.name;
        // Names longer than six characters are cut to the first four plus "..": "Warrior7" becomes
        // "Warr..".
        if(op.name.Length>6)
        {
            labName.text = op.name.Substring(0, 4)+"..";
        }
        // A zero gold value shows the arrow; otherwise the reminder and the gold amount are shown.
        if (op.gold == 0)
        {
            arrowObj.SetActive(true);
        }
        else
        {
            remindObj.SetActive(true);
            labCoin.text = op.gold.ToString();
        }
        // Head ids outside 0..6 fall back to picture_1; a head of 3 gives picture_3.
        if (op.head < 0 || op.head > 6)
        {
            head.spriteName = "picture_1";
        }
        else
        {
            head.spriteName = "picture_" + op.head.ToString();
        }
        toggle = this.gameObject.GetComponent<UIToggle>();
        toggle.onChange.Add(new EventDelegate(delegate()
        {

        }));

    }
    public void Challenge()
    {
        toggle.value = true;
        this.button.isEnabled = false;
        ReqPVP reqPVP = new ReqPVP();
        // The reply arrives in ToShowLockFighter, which re-enables the button; until then the row
        // cannot be pressed again.
        reqPVP.LockFighter(ToShowLockFighter, oppPlayer.playerId, oppPlayer.rank, Global.CURR_STAGEUSERFIGHTERNFO.fighterId);
    }

    public void ToShowLockFighter(OppFighter opFighter)
    {
        if (Global.pvpConfig != null && opFighter.canFight)
        {
            listController.currFighterData = new PVPFighterModel(opFighter, oppPlayer);
            // The fight data goes to both the controller and the global PvP data before the skill
            // window opens.
            PVPData.SetGlobalPVPData(opFighter, oppPlayer);

            UISkillForPvPController UISkill = new UISkillForPvPController();
            UISkill.dealfatherData(listController);
            UIManager.instance.NextMoudleForNewWin(UISkill);
        }
        else
        {
            if(Global.pvpConfig == null)
            {                
                // A missing config is requested again here. The mask still opens, so the player
                // waits out the countdown.
                ReqPVP reqPvP=new ReqPVP();
                reqPvP.QueryPvpConfig(listController.view.GetPvpConfig);
            }
            mask.Open();
            TimerCountDown timeCountDown = mask.gameObject.AddComponent<TimerCountDown>();
            timeCountDown.totalSeconds = time;
            timeCountDown.OnOver += CloseMask;
        }
        // Runs in both branches, so the button is usable again whatever the reply was.
        button.isEnabled = true;
    }
    public void CloseMask()
    {
        mask.Close();
        // Removes the countdown added in ToShowLockFighter so repeated failures do not leave extra
        // TimerCountDown components on the mask.
        TimerCountDown timer = mask.gameObject.GetComponent<TimerCountDown>();
        Destroy(timer);
        // The list is then requested again through ListView.Change.
        listController.view.Change();
    }
}

public class ListMask : MonoBehaviour, IMask
{

    void IMask.Show()
    {
        UIMask.add(this);
        this.gameObject.SetActive(true);
    }

    void IMask.Hide()
    {
        UIMask.delete(this);
        this.gameObject.SetActive(false);
    }

    public void Open()
    {
        ((IMask)this).Show();
    }

    public void Close()
    {
        ((IMask)this).Hide();
    }
}
