/*
 * Holds one login account and stores it in Unity PlayerPrefs: save writes the name and password,
 * load reads them back, isExit checks for a stored name, and Clear overwrites the stored values
 * with empty strings. The login method is not read from storage, so load always reports the full
 * account login.
 */
using UnityEngine;

/// <summary>
/// 登陆账号信息类
/// </summary>
public class AccountBaseModel
{
    /// <summary>
    /// 账号字符串
    /// </summary>
    public string name=string.Empty;

    /// <summary>
    /// 密码，没有密码方式就是DEVICE  deviceid用来登陆的
    /// </summary>
    public string password= string.Empty;

    /// <summary>
    /// 登陆的方式
    /// </summary>
    public string method = string.Empty;

    public string imei = string.Empty;//暂时不用

    public AccountBaseModel()
    { 
    }

    /// <summary>
    /// 从本地进行加载相应的数据
    /// </summary>
    /// <returns></returns>
    public static AccountBaseModel load()
    {
        // GetString returns an empty string for a key that was never set, so on a first run the
        // name and password load empty.
        AccountBaseModel preferenceInfo = new AccountBaseModel();
        //从本地提取数据

        preferenceInfo.name = PlayerPrefs.GetString("AccountName");
        preferenceInfo.password = PlayerPrefs.GetString("AccountPassword");
        preferenceInfo.method = AccountLoginType.fullLogin.ToString();
        //保存账号时，一定是账号登陆方式
        
        return preferenceInfo;
    }

    /// <summary>
    /// 保存数据到本地
    /// </summary>
    public static void save(AccountBaseModel model)
    {
        Debug.Log("-------save--" + model.name);
        PlayerPrefs.SetString("AccountName", model.name);
        PlayerPrefs.SetString("AccountPassword", model.password);
    }

    /// <summary>
    /// 判断本地数据存在
    /// </summary>
    /// <returns></returns>
    public static bool isExit()
    {
        AccountBaseModel model = load();
        Debug.Log(model.name);
        // Only the name decides; an empty name counts as no stored account even if a password was
        // saved.
        if (model.name.Length > 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public static void Clear()
    {
        // The keys are overwritten with empty strings rather than deleted, which makes isExit
        // return false afterwards.
        PlayerPrefs.SetString("AccountName", string.Empty);
        PlayerPrefs.SetString("AccountPassword", string.Empty);
        PlayerPrefs.SetString("AccountMethod", string.Empty);
    }
}
