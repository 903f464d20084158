/*
 * Keeps one shared AccountManager that decides which stored account a login may reuse. isExitModel
 * returns the saved account unless a logout happened this session, save replaces the stored
 * account, getFastModel builds an account keyed on the device id, and Clear logs out and wipes the
 * stored data.
 */
using UnityEngine;

public class AccountManager
{
    //游戏内容是否进入注销状态
    public bool isLogout;

    private static AccountManager _instance;

    public AccountManager()
    { 

    }


    /// <summary>
    /// 是否存在本地记录
    /// </summary>
    /// <returns></returns>
    public AccountBaseModel isExitModel()
    {
        // Once Clear sets isLogout, no stored account is offered again, because none of these
        // methods reset the flag.
        if (isLogout)
        {
            return null;
        }
        
        if (AccountBaseModel.isExit())
        {
            return AccountBaseModel.load();
        }
        else
        { 
            return null;
        }
    }

    public void save(AccountBaseModel model)
    {
        Debug.Log("-------save");
        // Clearing first also empties the stored method key, which save does not write.
        AccountBaseModel.Clear();
        AccountBaseModel.save(model);
    }

    /// <summary>
    /// 直接进入游戏账号的保存和对象
    /// </summary>
    /// <returns></returns>
    public AccountBaseModel getFastModel()
    { 
        AccountBaseModel model=new AccountBaseModel();
        model.name=Global.DeviceId;
        model.password=string.Empty;
        model.method = AccountLoginType.fastLogin.ToString();

        Debug.Log("----------Global.DeviceId--" + Global.DeviceId);

        return model;
    }

    public void Clear()
    {
        isLogout = true;
        Global.USER_DATA = null;
        AccountBaseModel.Clear();
    } 

    #region 单元模式
    public static AccountManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new AccountManager();
            }
            return _instance;
        }
    }
    #endregion

}
