/*
 * Section loading panel: Init shows a random tip and starts a coroutine that destroys the panel
 * after five seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LoadingSectionView : BaseView {

    #region 静态变量
    #endregion

    #region 序列化变量
    public float medianValue;
    public UIProgressBar bar;
    public UILabel tips;
    #endregion

    #region 非序列化变量
    private SectionController section;
    #endregion

    #region 系统函数
	#endregion

    #region 非序列化公共函数
    public void Init()
    {
        // The upper bound of Random.Range is excluded, so the index is valid only when TipsList
        // has at least one entry.
        tips.text = XmlSysConfig.TipsList[Random.Range(0, XmlSysConfig.TipsList.Count)].tip;
        StartCoroutine(CloseLoading());
    }
    #endregion

    #region 协助函数
    #endregion

    #region 内部类
	#endregion
    IEnumerator CloseLoading()
    {
        yield return new WaitForSeconds(5.0f);
        Destroy(this.gameObject);
    }

}
