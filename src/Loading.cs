/*
 * Reads every XML file named in loadXmlFileNameList from StreamingAssets, using one WWW coroutine
 * per file so the files load in parallel. Each file's raw bytes go into the static dicXmlByte
 * under its name. Once the count of finished files reaches the list size, the callback given to
 * StartLoading is invoked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using UnityEngine;
using System.Collections;



//简介
//这个类用于主页加载界面 内部资源读取处理
public class Loading : MonoBehaviour {

	public List<string> loadXmlFileNameList = new List<string> { "Tips", "TaskInfo", "SkillExplain", "DiaLogModel", "RoleInfoModel" };
	public System.Action onComplete;
	private int loaded=0;
	private object loadedLock = new object();
    /// <summary>
    /// Static, so the bytes outlive this component; loading a name again overwrites the earlier
    /// bytes.
    /// </summary>
    public static Dictionary<string, byte[]> dicXmlByte = new Dictionary<string, byte[]>();

    public void StartLoading( System.Action actionOnComplete)
    {
		onComplete = actionOnComplete;

		Log.w ("totalSize in the xmllist = " + loadXmlFileNameList.Count);
        foreach (string fileName in loadXmlFileNameList)
        {
			Log.w("Loading file Name = " + fileName);
            StartCoroutine(loadData(fileName));
        }
    }

    IEnumerator loadData(string fileName)
    {

        string filePath = Application.streamingAssetsPath + "/";

        filePath = filePath + fileName + ".xml";
        WWW www = new WWW(filePath);
		yield return www;
		Log.w("load file finished : " + fileName);
		OnLoadFileOver(fileName,www.bytes);
    }

	/// <summary>
	/// 每次加载好一个 Xml文件的处理 记录加载进度
	/// </summary>
	/// <param name="fileName">File name.</param>
	/// <param name="bytes">Bytes.</param>
	public void OnLoadFileOver(string fileName ,byte[] bytes )
	{

		if (dicXmlByte.ContainsKey (fileName)) {
			dicXmlByte [fileName] = bytes;
		} else {
			dicXmlByte.Add (fileName, bytes);
		}

		lock (loadedLock) {
			loaded++;
		}
		// Completion depends on a count, not on which names arrived, and the counter is not reset
		// here.
		if (loaded >= loadXmlFileNameList.Count) {
			onComplete ();
		}
	}
}
