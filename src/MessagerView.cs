/*
 * Modal dialog with three modes: content only with no buttons, one acknowledge button (btnKnow),
 * or OK plus Cancel. Each Show first hides every registered IMask and then shows UIMask. Each
 * click handler runs its stored callback and then calls Finish, which destroys the dialog and
 * hides UIMask.
 */
using UnityEngine;

public class MessagerView : MonoBehaviour {
    #region 静态变量
    #endregion

    #region 序列化变量
    public UILabel lbTitle;
    public UILabel lbcontent;
    public UIButton btnOK;
    public UIButton btnKnow;
    public UIButton btnCancel;

    #endregion

    #region 非序列化变量

    //确定是的点击回调 
    private System.Action actionOK; 
    //其他回调
    private System.Action actionNot; 
    //取消的回调
    private System.Action actionCancel;
    #endregion

    #region 系统函数
    void Start()
    {

    }
    void Update()
    {

    }
    #endregion

    #region 非序列化公共函数
    public void InitView()
    {
        // Hides every non-null mask registered in UIMask.listImask so that the dialog is drawn in
        // front.
        if (UIMask.listImask != null) {
            for (int i = 0; i < UIMask.listImask.Count; i++ ) {
                IMask mask = UIMask.listImask[i];
                if(mask != null)
                    mask.Hide();
            }
        }
    }
    #endregion


    #region 协助函数  content 显示在最前面
    public void ShowContent(string content)
    {
        InitView();
        lbcontent.text = content;
        // Content-only mode shows no buttons, so only Finish or the controller can close it.
        btnOK.gameObject.SetActive(false);
        btnKnow.gameObject.SetActive(false);
        btnCancel.gameObject.SetActive(false);
        UIMask.Show();
    }
    public void Show(string title, string content, System.Action actionOK)
    {
        InitView();
        // An empty title is replaced with a default title text; a null title is not.
        if(title== string.Empty)
        {
            title = "标题";
        }
        lbTitle.text = title;
        lbcontent.text = content;
        // Only btnKnow is visible here, and actionOK is what both ClickOK and ClickNot invoke.
        this.actionOK = actionOK;
        btnOK.gameObject.SetActive(false);
        btnKnow.gameObject.SetActive(true);
        btnCancel.gameObject.SetActive(false);
        UIMask.Show();
    }
    public void Show(string title, string content, System.Action actionOK, System.Action actionCancel)
    {
        InitView();
        if (title == string.Empty)
        {
            title = "标题";
        }
        lbTitle.text = title;
        lbcontent.text = content;
        this.actionOK = actionOK;
        // Both callbacks are stored, replacing any left from an earlier Show.
        this.actionCancel = actionCancel;
        btnOK.gameObject.SetActive(true);
        btnKnow.gameObject.SetActive(false);
        btnCancel.gameObject.SetActive(true); //弹框的标题按钮控制
        UIMask.Show();
    }
    #endregion

    #region 内部类
    public void Finish() {
        // Destroy takes effect at the end of the frame, so UIMask.Hide still runs on this call.
        GameObject.Destroy(this.gameObject);
        UIMask.Hide();
    }
    #endregion


    private void ClickOK()
    {
        // The callback runs before Finish, so the dialog still exists while it executes.
        if (actionOK != null) {
            actionOK();
        }
        Finish();
    }
    private void ClickNot()
    {
        if (actionOK != null)
        {
            actionOK();
        }
        Finish();
    }
    private void ClickCancel()
    {
        if (actionCancel != null) {
            actionCancel();
        }
        Finish();
    }

}
