/*
 * Runs the mailbox: a paged list of mail rows, a detail panel for each mail, and claiming of
 * attached rewards. NewUIEmailView fetches the list, shows it ten rows at a time and adds the next
 * ten when the list is dragged to its end. Each NewUIEmailItem opens a detail panel on click and
 * reports the mail as read. ReadAndHandlerEmail totals a mail's rewards, claims and then deletes
 * it on the server, and raises its static hideMailEvent so the view rebuilds its rows. All three
 * keep Global.MailData and Global.isNewMail in step, and the view's hasShowMailList decides which
 * rows a rebuild shows.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using LitJson;
/// <summary>
/// One mail row in the list. Its GameObject name holds the mail id, which OnClick parses.
/// </summary>
public class NewUIEmailItem : MonoBehaviour
{
    #region 属性字段
    public NewUIEmailView view;
    public UILabel lblName;
    public UILabel lblDate;
    public AnimationClip clip;
    public delegate void delegate_hideMail();//通知人可以刷新邮件数据
    public static event delegate_hideMail hideMailEvent;//通知人可以刷新邮件数据
    private UILabel lblData;//附件信息里面的时间
    private UILabel lblCName;//邮件信息里面的邮件标题
    private GameObject tempAttachmentObj;
    private GameObject tempRemindInfoObj;
    private GameObject awardParentObj;//附件信息里面的奖励父物体
    private GameObject attachObj;//附件信息
    private UITextList tempTxtList;//内容
    private GameObject closeBtnObj;//附件窗口关闭按钮
    private GameObject backAllInfoBtnObj;//回到邮件单列表的按钮
    public GameObject parentObj;//存储item的父物体
    /// <summary>
    /// Parsed from the row's GameObject name, which CreateAndShowMail and RefreshMail set to the
    /// mail id.
    /// </summary>
    private long emailId;//被点击的邮件的id
    public Mail mail;
    private ReqMail reqMail;
    private ReadAndHandlerEmail readHander;
    private int glodNum;//玩家领取的道具金币数量
    private int diamiondNum;//玩家领取的道具钻石数量
    /// <summary>
    /// Scale used to hide the list while a detail panel is open; the list's objects stay alive.
    /// </summary>
    private Vector3 hiddenScale = new Vector3(0.001f,0.001f,0.001f);
    #endregion
    #region 功能函数
    //单击事件
    IEnumerator OnClick()
    {
        // The collider stays off until ReadMailById returns, so repeated clicks cannot open
        // several panels.
        gameObject.GetComponent<BoxCollider>().enabled = false;
        //播放点击动画
        gameObject.GetComponent<Animation>().clip = clip;
        gameObject.GetComponent<Animation>().Play();
        //一定等待不然会导致物体同步问题
        yield return new WaitForSeconds(0.25f);
        gameObject.transform.localScale = Vector3.one;
        gameObject.GetComponent<BoxCollider>().enabled = false;
        // The list is hidden by scaling it down, and detail panels restore it with Vector3.one
        // when they close.
        view.showAllEmailObj.transform.localScale = hiddenScale;
        view.itemMail = this;
        emailId = long.Parse( gameObject.name.Trim());
        view.emailId = emailId;
        mail.isRead = 1;
        // Mails with awards get the attachment panel, whose 'attach' child is the claim button;
        // others get the plain reminder panel. Both panels receive the view and mail before their
        // Start runs.
        if (mail.awardlist.Count > 0)
        {
            tempAttachmentObj = NGUITools.AddChild(parentObj, view.prefabMailAttachmentObj);
            readHander = tempAttachmentObj.GetComponent<ReadAndHandlerEmail>();
            readHander.view = view;
            readHander.mail = mail;
            attachObj = tempAttachmentObj.transform.FindChild("attach").gameObject;
        }
        else {
            tempRemindInfoObj = NGUITools.AddChild(parentObj, view.prefabMailRemindInfoObj);
            readHander = tempRemindInfoObj.GetComponent<ReadAndHandlerEmail>();
            readHander.view = view;
            readHander.mail = mail;
        }
        // The read request goes out only after the panel is built, and the mail is already marked
        // read locally above.
        reqMail = new ReqMail();
        reqMail.Read(ReadMailById,emailId);
        
    }
    /// <summary>
    /// The mail parameter is the server's reply and this.mail is the local copy. If the server says
    /// the awards were already received, the claim button is hidden. Entries in Global.MailData are
    /// matched by reference.
    /// </summary>
    private void ReadMailById(Mail mail) {
        gameObject.GetComponent<BoxCollider>().enabled = true;
        if (mail.isReceive == 1 && this.mail.awardlist.Count > 0)
        {
            attachObj.SetActive(false);
        }
        
        foreach(Mail tempMail in Global.MailData){
            if (tempMail == this.mail) {
                tempMail.isRead = 1;
            }
        }
        CheckMailAllRead();
    }
    //检测是否全部已读，直接赋值给类名Global
    public static void CheckMailAllRead() {
        int num = 0;
        for (int i = 0; i < Global.MailData.Count;i++ ) {
            if (Global.MailData[i].isRead == 0) {
                num++;
            }
        }
        if (num > 0)
        {
            Global.isNewMail = true;
        }
        else {
            Global.isNewMail = false;
        }
    }
    /// <summary>
    /// 获取技能图标
    /// </summary>
    /// <param name="itemId">经过解析的技能Id</param>
    /// <returns>返回精灵名称</returns>
    public static string Show(int itemId)
    {
        string spriteName = string.Empty;
        switch (itemId)
        {
            case 6001:
                spriteName = "skill_baseball";
                break;
            case 6002:
                spriteName = "skill_mace";
                break;
            case 6003:
                spriteName = "skill_ninja";
                break;
            case 6004:
                spriteName = "skill_pizza";
                break;
            case 6005:
                spriteName = "skill_chicken";
                break;
            case 6006:
                spriteName = "skill_burger";
                break;
            case 6008:
                spriteName = "skill_thunder";
                break;
            case 6009:
                spriteName = "skill_nuclear";
                break;
            case 6010:
                spriteName = "skill_magnet";
                break;
            case 6011:
                spriteName = "skill_cleaner";
                break;
            case 6012:
                spriteName = "skill_jammer";
                break;
            case 6013:
                spriteName = "skill_poison";
                break;
            case 6014:
                spriteName = "skill_injector";
                break;
            case 6015:
                spriteName = "skill_dart";
                break;
            case 6016:
                spriteName = "skill_fist";
                break;
            case 6017:
                spriteName = "skill_nunchucks";
                break;
            case 6018:
                spriteName = "skill_hammer";
                break;
            case 6022:
                spriteName = "skill_shoes";
                break;
            case 6028:
                spriteName = "skill_add_time";
                break;
            case 6034:
                spriteName = "skill_double_integral";
                break;
            case 6037:
                spriteName = "skill_bomb_horizontal";
                break;
            case 6038:
                spriteName = "skill_bomb_vertical";
                break;
            case 6039:
                spriteName = "skill_bomb_cross";
                break;
            case 6040:
                spriteName = "skill_bomb_same";
                break;
            case 6041:
                spriteName = "skill_bomb_round";
                break;
            case 6042:
                spriteName = "skill_missile";
                break;
            case 6043:
                spriteName = "skill_primer";
                break;
            case 6044:
                spriteName = "skill_painter";
                break;
            case 6045:
                spriteName = "skill_perfect";
                break;
            case 6046:
                spriteName = "skill_ufo";
                break;
            case 6047:
                spriteName = "skill_refresh";
                break;
        }
        return spriteName;
    }
    #endregion
}

/// <summary>
/// Mail list view. parentObj holds a UIGrid of rows inside a UIScrollView.
/// </summary>
public class NewUIEmailView : BaseView
{
    #region 属性字段
    public GameObject showAllEmailObj;//显示所有邮件的物体mailViewBg
    public GameObject prefabEmailObj;//邮件的item预设
    public GameObject parentObj;//item物体的父对象
    public NewUIEmailItem itemMail;
    public Mail curMail;
    public long emailId;
    public UIScrollBar scrollBar;
    public GameObject prefab_MailAward;//附件物体父包含信息的预设
    public GameObject prefab_MailAward0;//邮件奖励的技能预设
    public GameObject prefab_MailAward1;//邮件奖励的道具预设
    public GameObject prefabMailAttachmentObj;//有附件邮件的预设
    public GameObject prefabMailRemindInfoObj;//没附件邮件的预设
    /// <summary>
    /// Setting isShowScroll starts the fade in Update. speed is 1 / timeCount, so an alpha of 1
    /// fades out over 2 seconds.
    /// </summary>
    private bool isShowScroll;
    float timeCount = 2f;
    float speed;
    /// <summary>
    /// Mails fetched but not yet given a row. Create moves up to ten at a time into
    /// hasShowMailList.
    /// </summary>
    List<Mail> notShowMailList = new List<Mail>();
    /// <summary>
    /// Mails that have rows. RefreshMail rebuilds exactly these, and detail panels remove entries
    /// from this list.
    /// </summary>
    public List<Mail> hasShowMailList = new List<Mail>();
    #endregion
    #region 功能函数
    /// <summary>
    /// Subscribes to the new-mail push, the detail panel's static hideMailEvent and the scroll
    /// view's drag-finished callback before the first fetch. OnDestroy removes the first two.
    /// </summary>
    public override void InitView()
    {
        speed = 1 / timeCount;
        //发送刷新邮件事件
        GlobalManager.instance.eventController.PushNewMailEvent += GetMainList;
        ReadAndHandlerEmail.hideMailEvent += RefreshMail;
        //绑定scrollview拖动完成事件
        parentObj.transform.parent.GetComponent<UIScrollView>().onDragFinished += DragFinish;
        GetMainList();
    }
    void Update()
    {

        if (isShowScroll)
        {
            // Alpha drops by speed per second until it reaches zero, and then the fade stops.
            if (scrollBar.GetComponent<UISprite>().alpha > 0)
            {
                scrollBar.GetComponent<UISprite>().alpha -= speed * Time.deltaTime;
            }
            else
            {
                isShowScroll = false;
            }
        }
    }
    /// <summary>
    /// Rows are shrunk at once and destroyed after 0.1 s. DetachChildren then takes them off the
    /// grid, so the next Reposition ignores them even before they are destroyed.
    /// </summary>
    private void HideChildren()
    {
        if (parentObj.transform.childCount > 0)
        {
            for (int i = 0; i < parentObj.transform.childCount; i++)
            {
                parentObj.transform.GetChild(i).localScale = new Vector3(0.001f, 0.001f, 0.001f);
                Destroy(parentObj.transform.GetChild(i).gameObject, 0.1f);
            }
        }
        UIGrid tempGrid = parentObj.GetComponent<UIGrid>();
        tempGrid.transform.DetachChildren();
    }
    IEnumerator hide(Transform tf)
    {
        yield return new WaitForSeconds(0.1f);
        tf.transform.parent = null;
    }

    /// <summary>
    /// 获取邮件列表，并且创建前五个邮件
    /// </summary>
    private void GetMainList()
    {
        // Old rows are cleared before the request, so a refetch after a claim starts from an empty
        // grid.
        HideChildren();
        ReqMail req = new ReqMail();
        req.QueryList(GetEmailList);
    }
    /// <summary>
    /// 从附件界面过来会执行的方法，重新刷新邮件
    /// </summary>
    private void RefreshMail() {
        // Rebuilds rows only for hasShowMailList, so mails removed by a detail panel disappear and
        // unshown mails stay unshown.
        HideChildren();
        Mail tempMail = null;
        for (int i = 0; i < hasShowMailList.Count; i++)
        {
            tempMail = hasShowMailList[i];
            GameObject obj =NGUITools.AddChild(parentObj,prefabEmailObj);
            NewUIEmailItem mailItem = obj.GetComponent<NewUIEmailItem>();
            mailItem.mail = tempMail;
            mailItem.view = this;
            // Detail panels opened from this row are added under the view's own object, not under
            // the row grid.
            mailItem.parentObj = gameObject;
            GameObject hasNewObj = obj.transform.FindChild("new").gameObject;
            if (mailItem.mail.isRead == 1) {
                hasNewObj.SetActive(false);
            }
            else
            {
                hasNewObj.SetActive(true);
            }
            mailItem.mail.awardlist = tempMail.awardlist;
            obj.name = tempMail.id + "";
            // sendTime is in milliseconds. Dividing by 1000 gives seconds, which are added to the
            // local-time epoch and shown as a date only.
            string date = new DateTime(1970, 1, 1).ToLocalTime().AddSeconds(tempMail.sendTime / 1000).ToString("yyyy-MM-dd");
            mailItem.lblName.text = tempMail.title;
            mailItem.lblDate.text = date;
        }
        UIGrid itemGrid = parentObj.GetComponent<UIGrid>();
        itemGrid.arrangement = UIGrid.Arrangement.Vertical;
        itemGrid.Reposition();
    }
    /// <summary>
    /// Each drag shows the scroll bar at full alpha and restarts the fade. A drag that ends with
    /// the bar at value 1, the end of the list, appends the next batch.
    /// </summary>
    private void DragFinish() {
        isShowScroll = true;
        scrollBar.GetComponent<UISprite>().alpha = 1;
        scrollBar.gameObject.SetActive(true);
        if (scrollBar.value == 1)
        {
            Create();
        }
    }
    
    public void ClickScroll() {
        isShowScroll = true;
        scrollBar.GetComponent<UISprite>().alpha = 1;
    }
    //点击邮件事件
    private void EmailHandler(GameObject emailObj) {
        // The clicked collider is disabled before acting. Only 'allBtnClose' is handled, and it
        // closes the mail view.
        emailObj.GetComponent<BoxCollider>().enabled = false;
        switch (emailObj.name)
        {
            case "allBtnClose":
                controller.DoMoveBack();
                break;
        }
    }
    
    /// <summary>
    /// Replaces Global.MailData and both lists with the server's list before building the first
    /// batch. For example, 23 mails show 10 now, and later drags to the end add 10 and then 3.
    /// </summary>
    private void GetEmailList(List<Mail> mailList)
    {
        HideChildren();
        hasShowMailList =  new List<Mail>();
        Global.MailData = new List<Mail>();
        notShowMailList = new List<Mail>();
        for (int i = 0; i < mailList.Count; i++)
        {
            Global.MailData.Add(mailList[i]);
            notShowMailList.Add(mailList[i]);
        }
        Create();

    }
    private void Create() {
        //判断当前容器有没邮件，并且有多少封邮件 
        //如果数据库里面的邮件多于10封
        if (notShowMailList.Count > 10)
        {
            for (int i = 0; i < 10; i++)
            {
                hasShowMailList.Add(notShowMailList[i]);
                CreateAndShowMail(notShowMailList[i]);
            }
        }
        //不多于10封
        else
        {
            for (int i = 0; i < notShowMailList.Count; i++)
            {
                hasShowMailList.Add(notShowMailList[i]);
                CreateAndShowMail(notShowMailList[i]);
            }
        }
        foreach (Mail m in hasShowMailList)
        {
            if (notShowMailList.Contains(m)) {
                notShowMailList.Remove(m);
            }
        }
        UIGrid itemGrid = parentObj.GetComponent<UIGrid>();
        itemGrid.arrangement = UIGrid.Arrangement.Vertical;
        itemGrid.Reposition();
        // When mails remain unshown, the bar is moved off 1, so the user has to drag to the end
        // again to load more.
        if (notShowMailList.Count > 0) {
            scrollBar.value = 0.5f;
        }
    }
    /// <summary>
    /// The 'new' marker shows for unread mails. The row's name becomes the mail id for
    /// NewUIEmailItem.OnClick.
    /// </summary>
    private void CreateAndShowMail(Mail mail) {
        GameObject obj = NGUITools.AddChild(parentObj, prefabEmailObj);
        NewUIEmailItem mailItem = obj.GetComponent<NewUIEmailItem>();
        mailItem.parentObj = this.gameObject;
        mailItem.mail = mail;
        GameObject hasNewObj = obj.transform.FindChild("new").gameObject;
        if (mailItem.mail.isRead == 1)
        {
            hasNewObj.SetActive(false);
        }
        else
        {
            hasNewObj.SetActive(true);
        }
        mailItem.view = this;
        obj.name = mail.id +"";
        string date = new DateTime(1970, 1, 1).ToLocalTime().AddSeconds(mail.sendTime / 1000).ToString("yyyy-MM-dd");
        mailItem.lblName.text = mail.title;
        mailItem.lblDate.text = date;
    }
    //删除物体并且重排列
    private void RemoveItemAndRePosition()
    {
        UIGrid itemGrid = parentObj.GetComponent<UIGrid>();
        UIScrollView scrollView = parentObj.transform.parent.GetComponent<UIScrollView>();
        scrollView.ResetPosition();
        itemGrid.arrangement = UIGrid.Arrangement.Vertical;
        itemGrid.Reposition();
        Debug.Log("suceess");
        showAllEmailObj.transform.localScale = Vector3.one;

    }
    private void OnDestroy()
    {
        // Unsubscribing matters here: the static hideMailEvent would otherwise keep calling
        // RefreshMail on this view after it is destroyed.
        GlobalManager.instance.eventController.PushNewMailEvent -= GetMainList;
        ReadAndHandlerEmail.hideMailEvent -= RefreshMail;
    }
    #endregion
}
//创建用于有附件的邮件和点击进入邮件
public class ReadAndHandlerEmail : MonoBehaviour
{
    #region 属性
    /// <summary>
    /// Set by NewUIEmailItem right after the panel is created, before Start reads them.
    /// </summary>
    public NewUIEmailView view;
    public Mail mail;
    public UILabel lblTitle;
    public UILabel lblDate;
    public UITextList textListContent;
    public GameObject awardParentObj;

    public delegate void delegate_hideMail();//通知人可以刷新邮件数据
    /// <summary>
    /// Static, so it reaches every subscriber, including the view's RefreshMail.
    /// </summary>
    public static event delegate_hideMail hideMailEvent;//通知人可以刷新邮件数据

    private int glodNum;
    private int diamiondNum;
    private int slot;
    /// <summary>
    /// Reward counts per item slot, indexed by the last two digits of a four-digit item id, from 0
    /// to 99.
    /// </summary>
    private int[] skillCounts = new int[100];
    #endregion
    #region 功能函数
    /// <summary>
    /// Start runs after NewUIEmailItem has assigned view and mail, so both are available here.
    /// </summary>
    private void Start()
    {
        Debug.LogWarning((mail == null) + "--" + (mail.awardlist == null) + "--" + mail.awardlist.Count);
        Debug.LogWarning(mail.content);
        string date = new DateTime(1970, 1, 1).ToLocalTime().AddSeconds(mail.sendTime / 1000).ToString("yyyy-MM-dd");
        lblTitle.text = mail.title;
        textListContent.Add(mail.content);
        lblDate.text = date;
        if (mail.awardlist.Count > 0)
        {
            GameObject tempObj = null;
            UISprite tempglodSp = null;
            UISprite tempDiamiondSp = null;
            UISprite itemSp = null;
            //计算各种奖励的总和金币、钻石、各种技能
            for (int i = 0; i < mail.awardlist.Count; i++)
            {
                // Awards are summed by type: Gem into diamonds, Coin into gold, and type 0 into
                // skill slots. Other types are skipped.
                if (mail.awardlist[i].type == (int)moneyType.Gem)
                {
                    diamiondNum += mail.awardlist[i].num;
                }
                else if (mail.awardlist[i].type == (int)moneyType.Coin)
                {
                    glodNum += mail.awardlist[i].num;
                }
                else if (mail.awardlist[i].type == 0)
                {
                    CalItem(mail.awardlist[i].itemId,mail.awardlist[i].num);
                }
            }
            int index = 0;
            // Gold and diamonds each get one cell, then each non-zero skill slot gets a cell in
            // slot order. Every cell is the same prefab with one of its 'gold', 'diamond' or
            // 'item' children turned on.
            if (glodNum > 0)
            {
                index++;
                tempObj = NGUITools.AddChild(awardParentObj, view.prefab_MailAward);
                tempglodSp = tempObj.transform.FindChild("gold").GetComponent<UISprite>();
                tempglodSp.gameObject.SetActive(true);
                tempObj.transform.FindChild("num").GetComponent<UILabel>().text = glodNum + "";
            }
            if (diamiondNum > 0)
            {
                index++;
                tempObj = NGUITools.AddChild(awardParentObj, view.prefab_MailAward);
                tempDiamiondSp = tempObj.transform.FindChild("diamond").GetComponent<UISprite>();
                tempDiamiondSp.gameObject.SetActive(true);
                tempObj.transform.FindChild("num").GetComponent<UILabel>().text = diamiondNum + "";
            }
            for (int i = 0; i < skillCounts.Length; i++)
            {
                if (skillCounts[i] != 0)
                {
                    index++;
                    tempObj = NGUITools.AddChild(awardParentObj, view.prefab_MailAward);
                    itemSp = tempObj.transform.FindChild("item").GetComponent<UISprite>();
                    // The sprite id is rebuilt as 6000 plus the slot, so slot 13 looks up 6013.
                    int num = 6000 + i;
                    itemSp.gameObject.SetActive(true);
                    itemSp.spriteName = NewUIEmailItem.Show(num);
                    tempObj.transform.FindChild("num").GetComponent<UILabel>().text = skillCounts[i] + "";
                }
            }
        }
    }
    private void ClickEventHandler(GameObject obj) {
        // The pressed button's collider is disabled before acting, to stop repeated presses.
        obj.GetComponent<BoxCollider>().enabled = false;
        switch (obj.name)
        {
            // Closing the attachment panel leaves the mail in the list. hideMailEvent makes the
            // view rebuild its rows, which picks up the read state.
            case "AttachBtnClose":
                if (hideMailEvent != null)
                {
                    hideMailEvent();
                }
                view.showAllEmailObj.transform.localScale = Vector3.one;
                Destroy(gameObject);
                break;
            //附件界面领取按钮
            case "attach":
                obj.GetComponent<Animation>().Play();
                ReqMail req = new ReqMail();
                // The claim result comes back in ReceiveAward.
                req.Receive(ReceiveAward, mail.id);
                break;
            //没附件的关闭按钮
            case "btnClose":
                // Closing a mail without attachments marks it read and removes it from both lists
                // before the rebuild, so it leaves the list.
                mail.isRead = 1;
                NewUIEmailItem.CheckMailAllRead();
                Global.MailData.Remove(mail);
                view.hasShowMailList.Remove(mail);
                if (hideMailEvent != null)
                {
                    hideMailEvent();
                }
                Destroy(gameObject);
                view.showAllEmailObj.transform.localScale = Vector3.one;
                break;
        }
    }
    /// <summary>
    /// Takes characters 2 and 3 of the id's decimal text: 6013 gives slot 13, and two awards of
    /// that id with counts 2 and 3 give one cell showing 5. The id needs at least four digits.
    /// </summary>
    private void CalItem(int itemId,int num) {
        slot = int.Parse(itemId.ToString().Substring(2, 2));
        skillCounts[slot] += num;
    }
    /// <summary>
    /// A successful claim is followed by a delete request. A failed claim closes this window and
    /// shows the list again.
    /// </summary>
    private void ReceiveAward(bool flag) {
        if (flag)
        {
            // isReceive is set before the delete request, so the local mail counts as received
            // even if the delete fails.
            mail.isReceive = 1;
            ReqMail req = new ReqMail();
            req.Delete(DeleteEmailById, mail.id);
        }
        else
        {
            view.showAllEmailObj.transform.localScale = Vector3.one;
            Destroy(gameObject);
        }
        
    }
    private  void DeleteEmailById(bool flag)
    {
        // Only a successful delete continues, through the message box's OK callback; otherwise the
        // panel stays open.
        if (flag)
        {
            GlobalManager.instance.messageController.Show("领取奖励成功", actionok);
        }
    }
    /// <summary>
    /// The new-mail push makes the view fetch the list again. The mail is also dropped locally, the
    /// list is shown again and the unread flag is recomputed before the panel destroys itself.
    /// </summary>
    private void actionok()
    {
        GlobalManager.instance.eventController.sendPushNewMail();
        if (hideMailEvent!=null) {
            hideMailEvent();
        }
        Global.MailData.Remove(mail);
        view.hasShowMailList.Remove(mail);
        view.showAllEmailObj.transform.localScale = Vector3.one;
        NewUIEmailItem.CheckMailAllRead();
        Destroy(gameObject);
    }
    #endregion
}
