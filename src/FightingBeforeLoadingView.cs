/*
 * Fills a progress bar in two stages before a fight. An iTween value animation drives it from 0 to
 * medianValue, and that animation's completion starts an asynchronous load of the PVE or PVP
 * stage. Init must run first, since it stores the fight type that LoadSecen reads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FightingBeforeLoadingView : MonoBehaviour
{
    public FightingBeforeLoadingController controller;
    public UIProgressBar bar;
    public UILabel tips;
    public float medianValue;

    public FightingType fightingType;

    public void Init(FightingType fightingType)
    {
        bar.value = 0;
        this.fightingType = fightingType;

        tips.text = XmlSysConfig.TipsList[UnityEngine.Random.Range(0, XmlSysConfig.TipsList.Count)].tip;

        Hashtable hash = new Hashtable();

        hash.Add("from", 0f);
        hash.Add("to", medianValue);

        hash.Add("time", 2.5);

        // iTween calls these methods by name on this GameObject, so renaming OnUpDate or
        // StartLoading breaks the callbacks.
        hash.Add("onupdate", "OnUpDate");

        hash.Add("oncomplete", "StartLoading");

        iTween.ValueTo(gameObject, hash);
    }

    void OnUpDate(float v)
    {
        bar.value = v;
    }

    void StartLoading()
    {
        StartCoroutine(LoadSecen());
    }

    IEnumerator LoadSecen()
    {
        AsyncOperation asyn = null;

        if (fightingType == FightingType.PVE)
        {
            asyn = Application.LoadLevelAsync(Global.Stage_TypePVE);
            UIManager.instance.release();
        }
        if (fightingType == FightingType.PVP)
        {
            asyn = Application.LoadLevelAsync(Global.Stage_TypePVP);
            UIManager.instance.release();
        }
    
        yield return asyn;

        // The bar only moves on once load progress passes the animated midpoint, so it never drops
        // back below it.
        if (asyn.progress > medianValue)
        {
            bar.value = asyn.progress;
        }
    }
}
