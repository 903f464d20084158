/*
 * Runs the startup loading screen's progress bar and the sync of the system config. Start waits
 * 1.2 s and then asks the Loading component to read the local XML files. When they are read,
 * OnFinish shows a random tip and tweens the bar to medianValue. OnLoginFinish loads the AES-saved
 * SysConfig into Global.SYS_CONFIG and, if the saved version differs from the player's limit
 * version, asks the server which config parts changed. ConfigUpdate queues those parts, and
 * QueryNextSysConfig and GetSysConfig fetch them one at a time, storing a version for each part in
 * PlayerPrefs. Hide fills the bar once another login query answers, and OnComplete then opens the
 * main menu and destroys this view.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

//简介
//这个类用于主页加载界面 进度条
public class GameStartLoadingView : MonoBehaviour
{
    public UIProgressBar bar;

    public UILabel tips;

    public Loading loading;

    //中间值
    public float medianValue;

    /// <summary>
    /// Passed to iTween as "speed", not as a time, so a longer gap between bar.value and the target
    /// takes longer to animate.
    /// </summary>
    public float barSpeed = 0.3f;

    public GameStartLoadingController controller;

    /// <summary>
    /// Every path that invokes this sets it to null straight after, so one assigned handler fires
    /// at most once.
    /// </summary>
    public System.Action OnLoadingFinish;

    //这个集合放 需要更新的 sysVersion 列表
    private List<int> needUpdateVerList = new List<int>();

    public void Init()
    {
        bar.value = 0;
    }
    /// <summary>
    /// The tween starts from the bar's current value, and iTween calls OnUpDate by name on each
    /// update, which writes the value back into the bar; no completion callback is set here.
    /// </summary>
    public void BarTween( float toValue)
    {
        Hashtable tweenTable = new Hashtable();
        tweenTable.Add("from", bar.value);
        tweenTable.Add("to", toValue);
        tweenTable.Add("speed", barSpeed);
        tweenTable.Add("onupdate", "OnUpDate");
        iTween.ValueTo(this.gameObject, tweenTable);
    }
    // Use this for initialization
    void Start()
    {
        // ReadFile is a coroutine, so the 1.2 s wait happens before Loading.StartLoading is called
        // with OnFinish as its completion callback.
        StartCoroutine(ReadFile());

    }
    IEnumerator ReadFile()
    {
        yield return new WaitForSeconds(1.2f);
        loading.StartLoading(OnFinish);
    }

    /// <summary>
    /// Static, so every instance shares it; it serializes the read-modify-write of the stored
    /// version list in writeVersion.
    /// </summary>
    public static object locker = new object();
    /// <summary>
    /// 配置文件更新
    /// </summary>
    /// <param name="verList">Version list.</param>
    private void ConfigUpdate(List<int> verList)
    {
        // New indexes are appended behind any still pending, and the head of the list is always
        // the one requested next.
        needUpdateVerList.AddRange(verList);
        Debug.Log("verList:" + verList.Count);
        QueryNextSysConfig();
    }
    /// <summary>
    /// 调用系统接口，请求配置文件
    /// </summary>
    private void QueryNextSysConfig()
    {

        if (needUpdateVerList.Count > 0)
        {
            ReqSysDict reqSysDict = new ReqSysDict();
            // Only the head is requested; GetSysConfig removes it after the reply, so parts are
            // fetched strictly in order with one request in flight.
            reqSysDict.QuerySysConfig(GetSysConfig, needUpdateVerList[0]);
        }
        // Nothing to update: the loading finishes at once.
        else if (OnLoadingFinish != null)
        {
            OnLoadingFinish();
            OnLoadingFinish = null;
        }
    }
    /// <summary>
    /// Gets the sys config.
    /// </summary>
    /// <param name="sysConfig">Sys config.</param>
    private void GetSysConfig(SysConfig sysConfig)
    {
        Debug.Log("limtVer:" + sysConfig.ver);

        //进行赋值
        if (sysConfig.maxChapter != 0)
        {
            // A maxChapter of 0 counts as "not sent" and keeps the cached value.
            Global.SYS_CONFIG.maxChapter = sysConfig.maxChapter;
        }
        // Each list is copied only when present and non-empty, so a reply that carries one part
        // overwrites only that part of the merged config.
        if (sysConfig.skillConfig != null && sysConfig.skillConfig.Count > 0)
        {
            Global.SYS_CONFIG.skillConfig = sysConfig.skillConfig;

        }
        if (sysConfig.allFighters != null && sysConfig.allFighters.Count > 0)
        {
            Global.SYS_CONFIG.allFighters = sysConfig.allFighters;

        }
        if (sysConfig.blockDamage != null && sysConfig.blockDamage.Count > 0)
        {
            Global.SYS_CONFIG.blockDamage = sysConfig.blockDamage;

        }
        if (sysConfig.blockScore != null && sysConfig.blockScore.Count > 0)
        {
            Global.SYS_CONFIG.blockScore = sysConfig.blockScore;

        }
        if (sysConfig.blockSingle != null && sysConfig.blockSingle.Count > 0)
        {
            Global.SYS_CONFIG.blockSingle = sysConfig.blockSingle;

        }
        if (sysConfig.fighterInfos != null && sysConfig.fighterInfos.Count > 0)
        {
            Global.SYS_CONFIG.fighterInfos = sysConfig.fighterInfos;
        }

        if (sysConfig.tinySection != null && sysConfig.tinySection.Count > 0)
        {
            Global.SYS_CONFIG.tinySection = sysConfig.tinySection;
        }
        if (sysConfig.sectionDefineVersion != null)
        {
            // Unlike the lists, this field is replaced whenever it is non-null, even if it is
            // empty.
            Global.SYS_CONFIG.sectionDefineVersion = sysConfig.sectionDefineVersion;
        }

        if (sysConfig.userHeads != null && sysConfig.userHeads.Count > 0)
        {
            Global.SYS_CONFIG.userHeads = sysConfig.userHeads;
        }
        // index selects this part's slot in the per-part version list kept in PlayerPrefs.
        int index = sysConfig.index;

        //存储sysVersion 到 PlayerPrefs
        writeVersion(index,sysConfig.ver);

        //需要更新的文件集合
        //如果跟新列表中还有文件 进行请求
        if (needUpdateVerList.Count > 0)
        {
            // The processed entry is dropped only after the reply is merged; this assumes the
            // reply belongs to the head request.
            needUpdateVerList.RemoveAt(0);
            if (needUpdateVerList.Count > 0)
            {
                QueryNextSysConfig();
            }else{
                // The overall "sysVersion" and the AES file are written only after the last part
                // arrives. An interrupted update therefore leaves the saved sysVersion unequal to
                // the limit version, so OnLoginFinish asks again on the next start.
                PlayerPrefs.SetString ("sysVersion",Global.playerExtra.sysVer);
                //加引用 AES 加密序列化法  写配置文件
                XmlUtils.AESSave ("SysConfig", Global.SYS_CONFIG);
                Debug.Log ("writVer");
				if(OnLoadingFinish != null){
					OnLoadingFinish ();
					OnLoadingFinish = null;
				}
            }
        }
    }

    private void OnChang(float v)
    {
        bar.value = v;
    }

	private void writeVersion (int index,string value)
	{
		lock (locker) {
			//写 SysVersion 
			List<string> versions = getVersion ();
			// Pads the list with empty strings until the slot exists, only for indexes below 50:
			// with 2 stored entries and index 4, three empties are added, the count becomes 5 and
			// slot 4 is set.
			while (versions.Count < (index + 1) && index < 50) {
				versions.Add (string.Empty);
			}
			versions [index] = value;
			// Rewrites the whole list, including its count, rather than just the changed slot.
			writeVersion (versions);
		}

	}
	/// <summary>
	/// 获取每个 sysVerion 的版本
	/// </summary>
	/// <returns>The version.</returns>
	private List<string> getVersion ()
	{
		List<string> list = new List<string> ();
		// With no stored count this is 0 and the result is an empty list.
		int intCount = PlayerPrefs.GetInt ("sysVersionIndex", 0);
		for (int i = 0; i < intCount; i ++) {
			string str = PlayerPrefs.GetString ("sysVersion_" + i);
			list.Add (str);
		}
        return list;
    }
    //写 所有的版本
	/// <summary>
	/// 写  的版本
	/// </summary>
	/// <param name="list">List.</param>
	private void writeVersion (List<string> list)
	{

		// The count is written alongside the entries; getVersion reads exactly that many
		// "sysVersion_i" keys, so the two must stay in step.
		PlayerPrefs.SetInt ("sysVersionIndex",list.Count);
		for(int i = 0;i < list.Count;i++){
			PlayerPrefs.SetString ("sysVersion_"+i,list[i]);
		}

	}

	private void OnFinish()
    {
		Log.w ("On Finish step 1");
		// Random.Range with int bounds excludes the upper bound, giving an index from 0 to
		// Count-1; TipsList needs at least one entry.
		tips.text = XmlSysConfig.TipsList [UnityEngine.Random.Range (0, XmlSysConfig.TipsList.Count)].tip;
		Log.w ("On Finish step 2");
		// Fills the bar only partway, to medianValue; the remainder is filled later by
		// OnLoginFinish and Hide.
		BarTween (medianValue);
		Log.w ("On Finish step 3");
    }

    public void Hide()
    {
        ReqLogin req = new ReqLogin();
        // The flag passed to the callback is ignored; the final tween to 1 starts whenever the
        // query answers.
        req.QueryOtherInfo((bool flag) => {
            Hashtable tweenTable = new Hashtable();
            tweenTable.Add("from", bar.value);
            tweenTable.Add("to", 1f);
            tweenTable.Add("speed", barSpeed);
            tweenTable.Add("onupdate", "OnUpDate");
            // Adds a completion callback, unlike BarTween, so reaching full triggers OnComplete
            // and the teardown.
            tweenTable.Add("oncomplete", "OnComplete");
            iTween.ValueTo(this.gameObject, tweenTable);
        });
       
    }
    private void OnUpDate(float v)
    {
        bar.value = v;
    }
    private void OnComplete()
    {
        UIManager.instance.UpdateVersionView();
        UIManager.instance.CreateFirstMoudle(new UIMainMenuController());
        // Runs after the main menu module is created, so the loading view stays on screen until
        // the menu exists.
        Destroy(gameObject);
    }

    public void OnLoginFinish()
    {
       
        BarTween(0.3f);
        ReqSysDict reqSysDict = new ReqSysDict();
        //从PlayerPrefs 取 sysVersion
        SysConfig sysConfig = XmlUtils.AESLoad<SysConfig>("SysConfig");
        Global.SYS_CONFIG = sysConfig;
        string sysVersion = PlayerPrefs.GetString("sysVersion");
        string limtVer = Global.playerExtra.sysVer;
        if (Global.SYS_CONFIG == null) {
            Global.SYS_CONFIG = new SysConfig();
        }
        // Asks for a full update, sent as a list with one empty version, when there is no saved
        // config, no version in it, or the saved sysVersion differs from the player's limit
        // version.
        if (sysVersion == null || sysConfig == null || limtVer != sysVersion || string.IsNullOrEmpty(sysConfig.ver)) {
            //在服务端判断 服务端的 sysVersion 和 limtVer 的值 进行文件的比对 返回更新的文件集合
            List<string> versions = new List<string>();
            versions.Add(string.Empty);
            reqSysDict.QueryConfigUpdate(ConfigUpdate, versions);
        }else if(limtVer != sysVersion){
            List<string> versions = getVersion();
            reqSysDict.QueryConfigUpdate (ConfigUpdate, versions);

        }		
		else if(OnLoadingFinish != null){
			// Nothing needs updating, so loading finishes immediately and the handler is cleared.
			OnLoadingFinish ();
			OnLoadingFinish = null;
		}
		// Each finished login resets the static failure counter to 0.
		Jump.InitPlayerFailureCount();
    }

}
