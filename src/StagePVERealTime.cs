/*
 * A PVE variant of the real-time stage that reuses the parent's board loop and fighters. It takes
 * damage and score tables from stageCondition instead of pvpData. It seeds forced star types and
 * grid blockers from stageCondition and places no random items. A win hands control to a
 * MakeLastShot component before the result is shown. The empty user-info overrides leave both info
 * panels untouched.
 */
using UnityEngine;
using System;
using LitJson;

public class StagePVERealTime 
	: StagePVPRealTime
{
	/// <summary>
	/// Runs the parent's setup first, so scene objects, fighters and halos exist before MakeStage
	/// builds the board.
	/// </summary>
	public override void Start()
	{
		InitPVPStart();
		MakeStage();
		
		needFlyCoin = false;
		isRealTimeStage = true;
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
	
	public override void SituCharge()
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
	/// Returning false means OnCheck never places items on stars in this stage.
	/// </summary>
	public override bool AddItemOnStar()
	{
		// 没有道具
		return false;
	}
	
	/// <summary>
	/// Clamps the combo index to the last table entry; e.g. removeCount 7 with 5 entries uses index
	/// 4. Indexes 0 to 3 fire a weapon attack and higher ones a normal attack.
	/// </summary>
	public override void MakeNormalAttack()
	{
		int nWeaponRank = removeCount;
		if (nWeaponRank >= stageCondition.blockDamage.Count)
		{
			nWeaponRank = stageCondition.blockDamage.Count-1;
		}
		
		var dAttack = FIGHTER_HUMEN.fighterInfo.attack1 * stageCondition.blockDamage[nWeaponRank];
		if (nWeaponRank <= 3)
		{
			FIGHTER_HUMEN.WeaponAttack(dAttack);
		}
		else
		{
			FIGHTER_HUMEN.AttackNormal(dAttack);
		}
	}
	
	/// <summary>
	/// Pauses the banner timer and waits while upper-layer animations run. Once touchLock exceeds
	/// 2, it moves to the result state.
	/// </summary>
	private void OnLastShot()
	{
		BannerTimerPause();
		
		if (uplayerAnimations.Count > 0)
		{
			touchLock = 0;
			return;
		}
		
		StarsRemoving();
		if (touchLock > 2 )
		{
			situ = GameSitu.showResult;
		}
	}	

	private void OnLastShotOver()
	{
		makeLastShot.OnFinishEvent -= OnLastShotOver;
		situ = GameSitu.showResult;
	}
	
	/// <summary>
	/// With a score-only condition only a loss ends the stage here. Otherwise a win sets situ to
	/// none so SituCharge idles, then starts the last shot. OnLastShotOver later moves the stage to
	/// showResult.
	/// </summary>
	public override bool CheckResult()
    {
		if (BannerIsOnlyScoreCondition())
		{
			// 出胜利时显示，未出胜利时不显示极限一击
			if (BannerCheckLose())
			{
				situ = GameSitu.showResult;
				return true;
			}
		}
		else
		{
			if (BannerCheckWin())
			{
                situ = GameSitu.none;
                isInLastShot = true;

				// 极限一击
				makeLastShot = gameObject.AddComponent<MakeLastShot>();
				makeLastShot.stage = this;
				makeLastShot.v3Src = FIGHTER_HUMEN.transform.position;
				makeLastShot.OnFinishEvent += OnLastShotOver;
				return true;
			}
			else if (BannerCheckLose())
			{
				situ = GameSitu.showResult;
				return true;
			}
		}
		return false;
	}
		
	/// <summary>
	/// The cast truncates, so adding 0.5 rounds positive values half up; e.g. count 3 and score 1.5
	/// gives 4.5 + 0.5 = 5.
	/// </summary>
	public override int GetRemoveScore(int count, int index)
	{
		return (int)(count * stageCondition.blockScore[index] + 0.5f); 
	}
	
	/// <summary>
	/// Consumes the first entry whose fillIndex matches the current fill, so each entry applies
	/// once. A normal-type entry is removed without changing starType.
	/// </summary>
	public override void AddForceFillStarInfo(ref StarType starType)
    {
		if (stageCondition.forceFillStarInfo != null)
		{
        	for (int i = 0; i < stageCondition.forceFillStarInfo.Count; ++i)
        	{
        	    ForceFillStar forceFill = stageCondition.forceFillStarInfo[i];
        	    if (forceFill.fillIndex == fillIndex)
        	    {
        	        if (forceFill.type != StarType.normal)
        	        {
        	            starType = forceFill.type;
        	        }
        	        stageCondition.forceFillStarInfo.RemoveAt(i);
        	        break;
        	    }
        	}
		}
   	}
	
	/// <summary>
	/// One grid entry can apply several effects to the same cell: a blocker, a fall-star state and
	/// an item.
	/// </summary>
	public override void AddGridInfo()
	{
	    //add face
	    if (stageCondition.gridDateList != null)
	    {
	        for (int i = 0; i < stageCondition.gridDateList.Count; ++i)
	        {
	            SingleGridData gd = stageCondition.gridDateList[i];
	            
	            if (gd.blockerType == BlockerType.chain)
	            {
	                stars[gd.row][gd.col].AddChain();
	            }
	            if (gd.blockerType == BlockerType.ice)
	            {
	                CreateIceCube(gd.row,gd.col);
	                
	            }
	            if (gd.blockerType == BlockerType.iron)
	            {
	                CreateIronBlock(gd.row,gd.col);
	            }
	            if (gd.starColorType == StarColorType.fall)
	            {
	                stars[gd.row][gd.col].BecomeFallStar();
	                fallStarList.Add(stars[gd.row][gd.col]);
	            }
	            if (gd.item.type != ItemType.none)
	            {
	                // The ItemInfo component only carries values into AddItem. Unity's Destroy
	                // takes effect after the current update, so it still exists during that call.
	                ItemInfo item = gameObject.AddComponent<ItemInfo>();
	                item.type = gd.item.type;
	                item.timeSec = gd.item.effectSeconds;
	                item.value = gd.item.effectValue;
	                stars[gd.row][gd.col].AddItem(item);
	                Destroy(item);
	            }
	        }
	    }
	}
    
    /// <summary>
    /// Both overrides are empty, so this stage never looks up or fills the info panels.
    /// </summary>
    public override void FindUserInfo()
    {
    }
	public override void InitUserInfo()
	{
	}
}
