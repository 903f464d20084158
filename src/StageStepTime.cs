/*
 * Runs a PVE stage in which the human fighter attacks a static target under a step or time limit.
 * Start places both sides, builds the board and shows the begin text. Update then cycles check,
 * control and showResult. Control checks the win and loss conditions before it takes input. A win
 * plays the big shot, and OnAfterTargetOpen then starts the last shot, whose end shows the result.
 * A loss offers extra steps or time through LastTipView.
 */
using UnityEngine;
using System;
using LitJson;

public class StageStepTime
	: Stage
{
    // pve
	public PVEFighter FIGHTER_HUMEN;
    public PVETarget TARGET;
	
	/// <summary>
	/// Fighters are positioned before base.Start and MakeStage run, and the target is mirrored by a
	/// negative x scale.
	/// </summary>
	void Start ()
    {
		situ = GameSitu.check;
		
		FIGHTER_HUMEN.transform.parent = GameObject.Find("lPos").transform;
		FIGHTER_HUMEN.transform.localPosition = Vector3.zero;
		FIGHTER_HUMEN.transform.localScale = new Vector3(1,1,1);
		
		TARGET.transform.parent = GameObject.Find("rPos").transform;
		TARGET.transform.localPosition = Vector3.zero;
		//右边的角色是反方向的
		TARGET.transform.localScale = new Vector3(-1,1,1);
		
		base.Start();
		

		MakeStage();

		
		//Poison Effect Gameobject
		goPoisonL = GameObject.Find("lPoison");
		goPoisonR = GameObject.Find("rPoison");
		//hide them defualt
		goPoisonL.SetActive(false);
		goPoisonR.SetActive(false);
        

		
		
		AddTextShowBegain();
    }
	

	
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
	
	public bool ControlExcute()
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
				
				return true;
			}
		}
		return false;
	}
	
	
	/// <summary>
	/// showResult is cleared to none before OnShowPVEResult, so the result runs once.
	/// </summary>
	public void SituCharge()
	{
		switch (situ)
		{
			case GameSitu.check:
				OnCheck();
				break;
			case GameSitu.control:
				OnControl();
				break;
			case GameSitu.showResult:
            {
                // 已经显示过结果，需要再屏蔽掉该case
				situ = GameSitu.none;
				// 结果显示，处理动画
				OnShowPVEResult();
				break;
            }
		}
	}
	
    void OnCheck()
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
        
		// Example: removeCount 2 triggers MakeWeaponAttack; 5 triggers AttackNormal(-1). If no
		// hint move remains, the board refreshes and the stage stays in check.
		if (touchLock > 2 )
		{
			//判断行进路线，让武器攻击
			
			//如果没有连击，把连击数清成0
            removeRound = 0;
			
			DestroyCombo();
			
			touchLock = 0;
			
			if (removeCount > 0)
			{
				if (removeCount <= 3)
				{
					FIGHTER_HUMEN.MakeWeaponAttack();
				}
				else
				{
					FIGHTER_HUMEN.AttackNormal(-1);
				}
				
				removeCount = 0;
			}
			
			CheckHintStar();
			if (hintStarList.Count <= 0)
            {
				StopHint();
                RefreshAllStars();
				return;
            }
			
			removeCount = 0;
			starSrc = null;
			starDest = null;
			
			hintTimeCurr = hintTimeMax;
			
			situ = GameSitu.control;
		}
    }
    
    void OnLastShotOver()
    {
		makeLastShot.OnFinishEvent -= OnLastShotOver;
        situ = GameSitu.showResult;
    }
    
    /// <summary>
    /// Adds the last-shot component; its finish callback sets showResult, which SituCharge then
    /// handles.
    /// </summary>
    public void OnAfterTargetOpen()
    {
        isInLastShot = true;
        
		//极限一击
		makeLastShot = gameObject.AddComponent<MakeLastShot>();
		makeLastShot.stage = this;
		makeLastShot.v3Src = FIGHTER_HUMEN.transform.position;
		makeLastShot.OnFinishEvent += OnLastShotOver;

    }
    
	/// <summary>
	/// A purchase adds 5 steps or 20 seconds depending on the banner's tip type and resumes play;
	/// other tip types add nothing. A refusal shows the result.
	/// </summary>
	private void OnLastTipViewResult(bool isBuySuccess)
    {
        lastTipView.buySuccess -= OnLastTipViewResult;
        if (isBuySuccess)
        {
            switch (banner.bLastTipType)
            {
                case LastTipType.AddStep: 
                    banner.PlusStep(5);
                    break;
                case LastTipType.AddTime: 
                    banner.PlusTime(20);
                    break;
            }
            situ = GameSitu.check;
        }
        else
        {
            situ = GameSitu.showResult;
        }
    }
    
    /// <summary>
    /// Win and loss are tested at the start of every control frame. Setting situ to none then idles
    /// SituCharge until an outside callback moves it on.
    /// </summary>
    void OnControl()
    {
		BannerTimerResume();

        RemoveGuide();
		
		//出现判胜条件显示显示
		if ( BannerIsOnlyScoreCondition() )
		{
			// 出胜利时显示，未出胜利时不显示极限一击
			if (BannerCheckLose())
			{
				//判胜条件提示
				ShowTiaoJian();
				FIGHTER_HUMEN.BigShot();
				situ = GameSitu.none;
				return;
			}
		}
		else
        {

            if (BannerCheckWin())
			{
				//判胜条件提示
				ShowTiaoJian();
				FIGHTER_HUMEN.BigShot();
				situ = GameSitu.none;
				return;
			}
            else if (BannerCheckLose())
			{
				situ = GameSitu.none;
                
				// 操作失败
                
				lastTipView = LastTipView.Create(banner.bLastTipType);
                lastTipView.buySuccess += OnLastTipViewResult;
				
				return;
			}
        }
        
		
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
		

		
		// Handled input resets the hint countdown and clears any hint showing.
		var bret = ControlExcute();
		
		if (bret)
		{
			hintTimeCurr = hintTimeMax;
		
			StopHint();
			return;
		}
		
		// While no hint shows, the countdown drops by frame time. Once below zero it is held at -1
		// and a hint starts; e.g. a 5 s maximum shows a hint after about 5 s idle.
		if (hintHelp)
		{
			if (!isOnHint)
			{
				hintTimeCurr -= Time.deltaTime;
				if (hintTimeCurr < 0)
				{
					hintTimeCurr = -1f;
					
					CheckHintStar();
					StartHint();
				}
			}
		}
    }
}
