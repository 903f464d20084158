/*
 * Runs a real-time fight between a human fighter and an AI fighter over a match board.
 * InitPVPStart finds the HUD, places both fighters and loads their halos, all kept hidden.
 * FillStageInfo shows them and waits for the left halo's animation, and OnHaloOver activates the
 * fighters and starts the round. Each frame Update drives the situ state machine. In check,
 * removals resolve and, once touchLock exceeds 2, items, attacks and a board refresh follow before
 * switching to control. In control, player input is taken before going back to check. A fighter's
 * death stops the loop and schedules the result through a TimeDelay.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;

public class StagePVPRealTime : Stage
{
	#region Common
	public RealTimeAiFighter FIGHTER_AI;
	public RealTimeHumenFighter FIGHTER_HUMEN;
    public PVPData pvpData ;
    public PVPUserInfo lUserInfo;
    public PVPUserInfo rUserInfo;
	
	public SpinePlayOnce spineHalo;
	public GameObject haloL;
	public GameObject haloR;
	
	/// <summary>
	/// Stays true only until the first AddItemOnStar, so the first round places itemsData.cubeWork
	/// and later rounds place GetItemListPutOnStar.
	/// </summary>
	private bool isAfterItemCheck = true;
	
	public override void Start()
	{
		InitPVPStart();
	}
	/// <summary>
	/// Looks up objects by fixed scene names; GameObject.Find returns null when a name is absent,
	/// and the following calls would then throw. BaseStart runs last, after the fighters, halos and
	/// info panels are set.
	/// </summary>
	public void InitPVPStart()
	{
		situ = GameSitu.check;
		goPoisonL = GameObject.Find("lPoison");
		goPoisonR = GameObject.Find("rPoison");
		goPoisonL.SetActive(false);
		goPoisonR.SetActive(false);
		
		//Hp and Pow
        lHp = GameObject.Find("lHp").GetComponent<HpBar>();
        rHp = GameObject.Find("rHp").GetComponent<HpBar>();
		lHp.gameObject.SetActive(false);
		rHp.gameObject.SetActive(false);

		lPow = GameObject.Find("lPow").GetComponent<PowerBar>();
        rPow = GameObject.Find("rPow").GetComponent<PowerBar>();
		lPow.gameObject.SetActive(false);
		rPow.gameObject.SetActive(false);
        
		situ = GameSitu.check;

        // Each fighter is parented to its anchor with local position and scale reset; the AI is
        // not mirrored here.
        FIGHTER_HUMEN.transform.parent = GameObject.Find("lPos").transform;
		FIGHTER_HUMEN.transform.localPosition = Vector3.zero;
		FIGHTER_HUMEN.transform.localScale = new Vector3(1,1,1);
		
        
		
		FIGHTER_AI.transform.parent = GameObject.Find("rPos").transform;
		FIGHTER_AI.transform.localPosition = Vector3.zero;
		FIGHTER_AI.transform.localScale = new Vector3(1,1,1);
		
		needFlyCoin = false;
		isRealTimeStage = true;
		
		//load halo
		GameTool.LoadPrefabAsGameObject(ref haloL, FIGHTER_HUMEN.fighterInfo.fighterName + "_halo",FIGHTER_HUMEN.transform.parent);
		haloL.transform.localPosition = Vector3.zero;
		haloL.transform.localScale = new Vector3(1,1,1);
		
		GameTool.LoadPrefabAsGameObject(ref haloR, FIGHTER_AI.fighterInfo.fighterName + "_halo",FIGHTER_AI.transform.parent);
		haloR.transform.localPosition = Vector3.zero;
		haloR.transform.localScale = new Vector3(1,1,1);
		
		
		//隐藏halo默认的位置，由spine动画播放的时候启动
		haloL.SetActive(false);
		haloR.SetActive(false);
		
		FIGHTER_HUMEN.gameObject.SetActive(false);
		FIGHTER_AI.gameObject.SetActive(false);
		
		FindUserInfo();
		
		BaseStart();
	}
	
	//look for every userinfo in different way
    public virtual void FindUserInfo()
    {
        GameObject go = GameObject.Find("lInfo");
		lUserInfo = go.GetComponent<PVPUserInfo>();
		lUserInfo.gameObject.SetActive(false);
		
        go = GameObject.Find("rInfo");
		rUserInfo = go.GetComponent<PVPUserInfo>();
		rUserInfo.gameObject.SetActive(false);
    }
	
	/// <summary>
	/// Only the left halo's completion is awaited; the right halo plays without a listener.
	/// </summary>
	public override void FillStageInfo()
	{
		InitUserInfo();
		
		this.lHp.gameObject.SetActive(true);
		this.rHp.gameObject.SetActive(true);
		this.lPow.gameObject.SetActive(true);
		this.rPow.gameObject.SetActive(true);
		
		haloL.SetActive(true);
		haloR.SetActive(true);

		spineHalo = haloL.GetComponent<SpinePlayOnce>();
		spineHalo.OnPlayOverEvent += OnHaloOver;
		
	}
	TimeDelay fightTalkDelay;
    /// <summary>
    /// Unsubscribes first, so the delay fires the talk and begin text once.
    /// </summary>
    private void OnFighterTalkDelayOver(System.Object p)
    {
        fightTalkDelay.OnTimeUpEvent -= OnFighterTalkDelayOver;
        AddFighterTalk();
       	AddTextShowBegain();
    }
	/// <summary>
	/// The exact type check means only StagePVERealTime itself gets the 0.5 s delay and fighter
	/// talk before the begin text.
	/// </summary>
	public void OnHaloOver()
	{
		spineHalo.OnPlayOverEvent -= OnHaloOver;
		
		FIGHTER_HUMEN.gameObject.SetActive(true);
		FIGHTER_AI.gameObject.SetActive(true);
		
        if (GetType() == typeof(StagePVERealTime))
        {
            fightTalkDelay = gameObject.AddComponent<TimeDelay>();
            fightTalkDelay.delaySeconds = 0.5f;
            fightTalkDelay.OnTimeUpEvent += OnFighterTalkDelayOver;
        }
        else 
        {
            AddTextShowBegain();
        }
	}
	
	
	/// <summary>
	/// Each panel's head, name and level are set before Init, so Init sees the filled values.
	/// </summary>
	public virtual void InitUserInfo()
	{
		lUserInfo.gameObject.SetActive(true);
		rUserInfo.gameObject.SetActive(true);
		
    	//player info
    	lUserInfo.headId = pvpData.userFighterInfo.head;
    	lUserInfo.usrName = pvpData.userFighterInfo.name;
    	lUserInfo.Level = pvpData.userFighterInfo.level;
    	lUserInfo.Init();
    	
    	//enemy info
    	rUserInfo.headId = pvpData.stageAiFighterInfo.head;
    	rUserInfo.usrName = pvpData.stageAiFighterInfo.name;
    	rUserInfo.Level = pvpData.stageAiFighterInfo.level;
    	rUserInfo.Init();
		
	}
	
	/// <summary>
	/// The isAfterFighterDie guard lets only the first death count until Relive clears it. Any
	/// fighter other than FIGHTER_AI counts as a human loss. Setting currPhase to None stops
	/// Update. The result follows 1.5 s later in OnWaitForResult.
	/// </summary>
	public override void OnFighterDie(Fighter fighter)
	{
        //能否进入这个判定方法。
        if (isAfterFighterDie)
            return;
        isAfterFighterDie = true;
		
		if (fighter == FIGHTER_AI)
		{
			fighter.Lose();
			FIGHTER_HUMEN.Win();
            textGameOverType = TextGameOverType.win;
			if (GetType() == typeof(StagePVERealTime))
            {
                banner.NpcDie();
                ShowTiaoJian();
            }
		}
		else
		{    
			fighter.Win();
			FIGHTER_HUMEN.Lose();
			textGameOverType = TextGameOverType.lose;
            if (GetType() == typeof(StagePVERealTime))
            {
                banner.MyFighterDie();
            }
		}
        timedelay = gameObject.AddComponent<TimeDelay>();
        timedelay.delaySeconds = 1.5f;
        timedelay.OnTimeUpEvent += OnWaitForResult;
        currPhase = GamePhase.None;
        if (goShake != null)
        {
            Destroy(goShake);
            goShake = null;
        }
	}
	/// <summary>
	/// A PVE loss first offers a relive through LastTipView; every other outcome goes straight to
	/// GameOver.
	/// </summary>
	private void OnWaitForResult(System.Object p)
	{
        timedelay.OnTimeUpEvent -= OnWaitForResult;
        if (GetType() == typeof(StagePVERealTime) && textGameOverType == TextGameOverType.lose)
        {
            lastTipView = LastTipView.Create(LastTipType.Relive);
            lastTipView.buySuccess += OnLastTipViewResult;
        }
        else
            GameOver(textGameOverType);
	}
    /// <summary>
    /// A purchase revives the human and restores the Gaming phase and check state, so Update
    /// resumes the board loop.
    /// </summary>
    private void OnLastTipViewResult(bool isBuySuccess)
    {
        lastTipView.buySuccess -= OnLastTipViewResult;
        if (isBuySuccess)
        {
            Relive();
            currPhase = GamePhase.Gaming;
            situ = GameSitu.check;
        } else {
            GameOver(textGameOverType);
        }
    }
    void Relive()
    {
        banner.isMyFighterDie = false;
        isAfterFighterDie = false;

        FIGHTER_HUMEN.Relive();
    }
	
	/// <summary>
	/// The None, Over and Waiting phases freeze the board; any other phase advances the state
	/// machine and star movement each frame.
	/// </summary>
	void Update()
	{
		if (currPhase == GamePhase.None)
		{
			return;
		}
		
		if (currPhase == GamePhase.Over)
		{
			return;
		}
		
		if (currPhase == GamePhase.Waiting)
		{
			return;
		}
		
		SituCharge();
		
		StarFaceMove();
	}
	
	public virtual void SituCharge()
	{
		switch (situ)
		{
			case GameSitu.check:
				OnCheck();
				break;
			case GameSitu.control:
				OnControl();
				break;
		}
	}
	
	/// <summary>
	/// Each chosen star is removed from the candidate list, so no two items land on the same star.
	/// The method returns true whenever the list had items.
	/// </summary>
	public virtual bool AddItemOnStar()
	{
        var bfill = false;
		List<Star> ls = GetStarsList();
        List<Item> lstItems = null;
		
		// 先把积木放在格子里
        if (isAfterItemCheck)
        {
            isAfterItemCheck = false;
            lstItems = itemsData.cubeWork;
        }
        else
        {
            lstItems = itemsData.GetItemListPutOnStar();
        }
			
        if (lstItems.Count > 0 && lstItems != null)
        {
            for (int i = 0; i < lstItems.Count; ++i)
            {
                // The integer Range excludes its maximum; e.g. with 3 stars left the index is 0, 1
                // or 2.
                int index = UnityEngine.Random.Range(0, ls.Count);
                Star star = ls[index];
                ItemInfo item = gameObject.AddComponent<ItemInfo>();
                item.type = lstItems[i].type;
                item.timeSec = lstItems[i].effectSeconds;
                item.value = lstItems[i].effectValue;
                star.PutOnItem(item);
                ls.Remove(star);
                Destroy(item);
            }
            bfill = true;
        }
		
		return bfill;
	}
	
	/// <summary>
	/// Clamps to the last damage entry; e.g. removeCount 2 fires a weapon attack, while 6 with 5
	/// entries uses index 4 and a normal attack.
	/// </summary>
	public virtual void MakeNormalAttack()
	{
		int nWeaponRank = removeCount;
		if (nWeaponRank >= pvpData.blockDamage.Count)
		{
			nWeaponRank = pvpData.blockDamage.Count-1;
		}
		
		var dAttack = FIGHTER_HUMEN.fighterInfo.attack1 * pvpData.blockDamage[nWeaponRank];
		if (nWeaponRank <= 3)
		{
			FIGHTER_HUMEN.WeaponAttack(dAttack);
		}
		else
		{
			FIGHTER_HUMEN.AttackNormal(dAttack);
		}
	}
	
	public virtual void MakeBigShot()
	{
		FIGHTER_HUMEN.BigShot(FIGHTER_HUMEN.fighterInfo.attack2);
	}
	
	/// <summary>
	/// Waits while either selected star is still inactive. A completed swap costs one step and
	/// hands the board back to check.
	/// </summary>
	public void OnControl()
	{
		BannerTimerResume();
		
        RemoveGuide();
        
		if (starSrc)
		{
			if (!starSrc.IsActive())
			{
				return;
			}
		}
		
		if (starDest)
		{
			if (!starDest.IsActive())
			{
				return;
			}
		}
		
		if (isSwaped)
		{
			isSwaped = false;
            BannerStepReduce();
			situ = GameSitu.check;
			return;
		}
		
        CreateShake();
		
		ControlExcute();
	}
    /// <summary>
    /// Keeps the shake object only while the AI lives, the human is not dizzy and power is full.
    /// Otherwise it destroys it, or it creates one once power fills.
    /// </summary>
    void CreateShake()
    {
        if (    !FIGHTER_AI.isLive 
            ||  FIGHTER_HUMEN.IsOnDizz())
        {
            if (null != goShake)
            {
                Destroy(goShake);
                goShake = null;
            }
            
            return;
        }
        
        if (    null != goShake
            &&  FIGHTER_HUMEN.powerBar.valueCurr < FIGHTER_HUMEN.powerBar.valueMax)  
        {
            Destroy(goShake);
            goShake = null;
            return;
        }
        
        if (    null == goShake
            &&  FIGHTER_HUMEN.powerBar.valueCurr >= FIGHTER_HUMEN.powerBar.valueMax)
        {
            GameTool.LoadPrefabAsGameObject(ref goShake, "shake",null);
        }
            
    }
    
	public override bool OnCheckRefresh()
	{
		CheckHintStar();
        if (hintStarList.Count <= 0)
        {
            StopHint();
            RefreshAllStars();
            return true;
        }
		return false;
    }
	
	/// <summary>
	/// Running upper animations or flying items reset touchLock to 0, so end-of-turn work waits
	/// until the board settles.
	/// </summary>
	public void OnCheck()
	{
		BannerTimerPause();
		
		if (uplayerAnimations.Count > 0)
		{
			touchLock = 0;
			return;
		}
		
		StarsRemoving();
		
        if (flyItems.Count > 0)
        {
            touchLock = 0;
        }
        
        CreateShake();
		
        ControlBigShotExcute();
		
		if (touchLock > 2 )
		{
            removeRound = 0;
			touchLock = 0;
			
			DestroyCombo();
			
			// 积木
			if (AddItemOnStar())
			{
				// 放了积木
			}
			
			// 武器
			if (removeCount > 0)
			{
				MakeNormalAttack();
			}
			
			// True means no move was left and the board was refreshed, so the stage stays in
			// check. Otherwise the selection and hint timer reset and control begins.
			if (OnCheckRefresh() )
            {
            }
            else
            {
			    removeCount = 0;
			    starSrc = null;
			    starDest = null;
			    
			    hintTimeCurr = hintTimeMax;
			    
			    situ = GameSitu.control;
            }
		}
	}
    /// <summary>
    /// Lets the power button and big-shot controls fire during check too, but only with a full
    /// power bar.
    /// </summary>
    protected void ControlBigShotExcute()
    {
        if (FIGHTER_HUMEN.powerBar.valueCurr < FIGHTER_HUMEN.powerBar.valueMax)
        {
            return ;
        }
        
		// 放smallpowerbar控件
		for (int i = 0; i < controlData.Count; ++i)
		{
			var ctrl = controlData[i];
			if ((ctrl.GetType() == typeof(ControlPowerBotton))
				|| (ctrl.GetType() == typeof(ControlBigShot)))
			{
				if (ctrl.Excute(this))
				{
					MakeBigShot();
				}
			}
		}
    }
	/// <summary>
	/// The first control reporting handled input wins. A touch bomb or game skill returns to check,
	/// and a power control with full power fires the big shot.
	/// </summary>
	private bool ControlExcute()
	{
		for (int i = 0; i < controlData.Count; ++i)
		{
			var ctrl = controlData[i];
			if (ctrl.Excute(this))
			{
				if ((controlData[i].GetType() == typeof(ControlTouchBomb))
					|| (controlData[i].GetType() == typeof(ControlGameSkill)))
				{
					situ = GameSitu.check;
				}
				else if(FIGHTER_HUMEN.powerBar.valueCurr >= FIGHTER_HUMEN.powerBar.valueMax)
				{
					if ((ctrl.GetType() == typeof(ControlPowerBotton))
						|| (ctrl.GetType() == typeof(ControlBigShot)))
					{
						MakeBigShot();
					}
				}
				
				return true;
			}
		}
		return false;
	}

	#endregion
	
	#region Interface
	
	public override Fighter GetHumenFighter()
	{
		return FIGHTER_HUMEN;
	}
	
	public override Fighter GetAIFighter()
	{
		return FIGHTER_AI;
	}
	
	/// <summary>
	/// Removals score nothing in this stage.
	/// </summary>
	public override int GetRemoveScore(int count, int index)
	{
		return 0;
	}
	
	public override void AddForceFillStarInfo(ref StarType starType)
    {
    }
    
	public override void AddGridInfo()
    {
    }
	
	/// <summary>
	/// This base version never ends the stage; the PVE subclass overrides it.
	/// </summary>
	public virtual bool CheckResult()
    {
        return false;
    }
	#endregion
}
