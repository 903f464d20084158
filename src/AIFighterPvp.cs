/*
 * Runs one turn of a computer-controlled fighter in a player-versus-player match. Excute asks
 * GetCurrAction for a decision. A full power bar gives a big shot; otherwise a rate-based random
 * event picks one of four moves: direct item use, a blocker on a random star, or destroying or
 * stealing an item star. Excute then attacks at once, flies an item, or sends glows to target
 * stars. The last two paths add a TimeDelay whose expiry calls OnGlowOver for a normal attack.
 * currAction and timeDelay are shared by Excute, UseItemDirect and OnGlowOver, so each new action
 * overwrites them.
 */
using UnityEngine;  
  
using System;  
using System.Collections.Generic; 

public class AIFighterPvp : AIFighter 
{  
	/// <summary>
	/// Latest TimeDelay component added to this object; OnGlowOver detaches its handler through
	/// this field.
	/// </summary>
	private TimeDelay				timeDelay;
	/// <summary>
	/// Decision from the latest Excute; UseItemDirect reads its item from here.
	/// </summary>
	private ActionStruct 			currAction;
	

	public AIFighterPvp()
	{

	}

	public override void SetHp()
	{
		// Current and max are scaled alike, so the bar starts full; hp 1000 with hpRate 1.2 gives
		// 1200 of 1200.
		hpBar.valueCurr = fighterInfo.hp*restraintInfo.hpRate;
		hpBar.valueMax = fighterInfo.hp*restraintInfo.hpRate;
	}

	// AI核心功能，外观判断
	public ActionStruct GetCurrAction()
	{
		// Stays a normal attack unless a big shot is chosen, so an event that finds no item and no
		// target star ends as an immediate normal attack in Excute.
		ActionStruct actionStruct = new ActionStruct();
		actionStruct.attackType = AttackType.normal;
		if(powerBar.valueCurr >= powerBar.valueMax)
		{
			actionStruct = MakeBigShot();
			return actionStruct;
		}
		AiEventStruct aiEventStruct = GetAiEventStruct();
		actionStruct.aiEvent = aiEventStruct.aiEvent;
		List<Star> starsList = stage.GetStarsList();
		// The star is drawn before the event is known, so the stage must have at least one star;
		// only the blocker case uses it, while the destroy and steal cases replace it.
		int idx = UnityEngine.Random.Range(0, starsList.Count);
		Star s = starsList[idx];
		switch(actionStruct.aiEvent)
		{
		case AiEvent.useItemDirect:
			actionStruct.itemDirectUse = GetDirectUseItem();
			break;
		case AiEvent.putBlcokOnStar:
			AiPutBlockStruct aiPutBlockStruct = GetAiPutBlockStruct(); 
			// A blocker type other than ice, chain or iron adds no star.
			switch(aiPutBlockStruct.type)
			{
			case BlockerType.ice:
				actionStruct.actionStars.Add(s);
				actionStruct.glowType = GlowType.addIce;
				break;
			case BlockerType.chain:
				actionStruct.actionStars.Add(s);
				actionStruct.glowType = GlowType.addChain;
				break;
			case BlockerType.iron:
				actionStruct.actionStars.Add(s);
				actionStruct.glowType = GlowType.addIronBlock;
				break;
			}
			break;
		
		case AiEvent.destroyItem:
		{
			//假装打碎的方块 火箭和炸弹不打
			List<Star> itemStars = GetAllItemStars(UnderChainType.notCare);
			// notCare keeps item stars whether or not they are chained.
			List<Star> candidates = new List<Star>();
			for(int i=0; i<itemStars.Count; i++)
			{
				if(!itemStars[i].IsItemType(ItemType.missile) && !itemStars[i].IsItemType(ItemType.primer))
				{
					candidates.Add(itemStars[i]);
				}
			}
			if(candidates.Count > 0)
			{
				int index = UnityEngine.Random.Range(0, candidates.Count);
				s = candidates[index];
				actionStruct.actionStars.Add(s);
				actionStruct.glowType = GlowType.destroyItem;
			}
			break;
		}
		case AiEvent.stealAndUseItem:
		{
			//假装偷道具
			List<Star> itemStars = GetAllItemStars(UnderChainType.notCare);
			List<Star> candidates = new List<Star>();
			for(int i=0; i<itemStars.Count; i++)
			{
				// These are the same 18 item types that UseItemDirect handles.
				if(itemStars[i].IsItemType(ItemType.chicken) || itemStars[i].IsItemType(ItemType.cleaner) || itemStars[i].IsItemType(ItemType.dart) || itemStars[i].IsItemType(ItemType.fist) || itemStars[i].IsItemType(ItemType.hammer) || itemStars[i].IsItemType(ItemType.injector) || itemStars[i].IsItemType(ItemType.jammer) || itemStars[i].IsItemType(ItemType.mace) || itemStars[i].IsItemType(ItemType.magnet) || itemStars[i].IsItemType(ItemType.ninja) || itemStars[i].IsItemType(ItemType.nuclear) || itemStars[i].IsItemType(ItemType.nunchakus) || itemStars[i].IsItemType(ItemType.pizza) || itemStars[i].IsItemType(ItemType.poison) || itemStars[i].IsItemType(ItemType.thunder) || itemStars[i].IsItemType(ItemType.burger) || itemStars[i].IsItemType(ItemType.battery) || itemStars[i].IsItemType(ItemType.baseball))
				{
					candidates.Add(itemStars[i]);
				}
			}
			if(candidates.Count > 0)
			{
				int index = UnityEngine.Random.Range(0, candidates.Count);
				s = candidates[index];
				actionStruct.actionStars.Add(s);
				actionStruct.glowType = GlowType.stealAndUseItem;
			}
			break;
		}
		}
		return actionStruct;
	}

	private AiPutBlockStruct GetAiPutBlockStruct()
	{
		// Weights are copied in list order, so weightList[i] belongs to aiPutBlockEvent[i] when
		// both go to GameTool.xran.
		List<int> weightList = new List<int>();
		for(int i=0; i<aiPutBlockEvent.Count; i++)
		{
			weightList.Add(aiPutBlockEvent[i].weight);
		}
		AiPutBlockStruct aiPutBlockStruct = GameTool.xran<AiPutBlockStruct>(aiPutBlockEvent, weightList);
		return aiPutBlockStruct;
	}

	private Item GetDirectUseItem()
	{
		Item item = null;
		// A null or empty list returns null, which Excute treats as no item and skips
		// UseItemDirect.
		if(directUseItems != null && directUseItems.Count > 0)
		{
			List<int> weightList = new List<int>();
			for(int i=0; i<directUseItems.Count; i++)
			{
				weightList.Add(directUseItems[i].weight);
			}
			item = GameTool.xran<Item>(directUseItems, weightList);
		}
		return item;
	}

	private AiEventStruct GetAiEventStruct()
	{
		AiEventStruct aiEventStruct = new AiEventStruct();
		List<float> rates = new List<float>();
		float sum = 0;
		// Builds cumulative thresholds in percent: rates 0.3 and 0.5 give 30 and 80.
		for(int i=0; i<aiEvents.Count; i++)
		{
			sum += aiEvents[i].rate*100;
			rates.Add(sum);
		}
		// A roll of 55 passes 30 and stops at 80, picking index 1; a roll above the last threshold
		// matches nothing.
		float rate = UnityEngine.Random.Range(0f, 100f);
		// 999 marks no match, and the default AiEventStruct is then returned.
		int eventIndex = 999;
		for(int i=0; i<rates.Count; i++)
		{
			if(rate <= rates[i])
			{
				eventIndex = i;
				break;
			}
		}
		if(eventIndex != 999)
		{
			aiEventStruct = aiEvents[eventIndex];
		}
		return aiEventStruct;
	}

	public ActionStruct MakeBigShot()
	{
		ActionStruct actionStruct = new ActionStruct();
		actionStruct.attackType = AttackType.bigShot;
		return actionStruct;
	}

	public ActionStruct MakeNormalAttack()
	{
		ActionStruct actionStruct = new ActionStruct();
		actionStruct.attackType = AttackType.normal;
		return actionStruct;
	}

	// 随机数工具
	private List<Star> GetStarsByCount(List<Star> stars, int count)
	{
		List<Star> starsList = new List<Star>();
		// When count covers the whole list, the caller's list itself is returned.
		if(stars.Count <= count)
		{
			return stars;
		}
		for(int i=0; i<count; ++i)
		{
			// Each pick is removed from the caller's list, so no star is picked twice and the
			// input list shrinks by count.
			int idx = UnityEngine.Random.Range(0, stars.Count);
			starsList.Add(stars[idx]);
			stars.Remove(stars[idx]);
		}
		return starsList;
	}

	// 以下为基础函数，尽量不要添加功能
	/*
	 * 获取星星基础方法
	 */
	private List<Star> GetStarsWithItemName(string itemName, UnderChainType underChainType)
	{
		// Filters in order: item name prefix, then no blocker, then chain state; notCare skips the
		// chain filter.
		List<Star> starsList = stage.GetStarsList();
		starsList = stage.FindStarsWithItemByNameStartWith(starsList, itemName);
		starsList = stage.FindStarNoBlock(starsList);
		if(underChainType == UnderChainType.yes)
		{
			starsList = stage.FindStarsWithChain(starsList);
		}
		else if(underChainType == UnderChainType.no)
		{
			starsList = stage.FindStarsWithNoChain(starsList);
		}
		return starsList;
	}
	//获取所有道具星星
	private List<Star> GetAllItemStars(UnderChainType underChainType)
	{
		// Same filter chain as GetStarsWithItemName, but keeps every star holding any item.
		List<Star> starsList = stage.GetStarsList();
		starsList = stage.FindStarsWithItem(starsList);
		starsList = stage.FindStarNoBlock(starsList);
		if(underChainType == UnderChainType.yes)
		{
			starsList = stage.FindStarsWithChain(starsList);
		}
		else if(underChainType == UnderChainType.no)
		{
			starsList = stage.FindStarsWithNoChain(starsList);
		}
		return starsList;
	}
	//获取所有无道具星星
	private List<Star> GetStarsAllNoItemStars(UnderChainType underChainType)
	{
		// Same filter chain, keeping stars with no item.
		List<Star> starsList = stage.GetStarsList();
		starsList = stage.FindStarsWithNoItem(starsList);
		starsList = stage.FindStarNoBlock(starsList);
		if(underChainType == UnderChainType.yes)
		{
			starsList = stage.FindStarsWithChain(starsList);
		}
		else if(underChainType == UnderChainType.no)
		{
			starsList = stage.FindStarsWithNoChain(starsList);
		}
		return starsList;
	}

	private void OnGlowOver(object sender)
	{
		// Detaches from the component in timeDelay; a newer TimeDelay stored there would leave
		// this one attached.
		timeDelay.OnTimeUpEvent -= new TimeDelay.EventHandle(OnGlowOver);
		// Damage is attack1 × normalAttackRate × (100..149)/100 because the integer range excludes
		// 50; attack1 10, rate 1 and a roll of 20 give 12.
		float value = fighterInfo.attack1*restraintInfo.normalAttackRate*(100 + UnityEngine.Random.Range(0, 50))/100;
		AddAttackNormal(value);
	}

	private void UseItemDirect()
	{
		GameObject goItem = null;
		// Weapon, poison, fist and power-draining items fly for 1.5 seconds; food and power items
		// fly for 1 second.
		float flyDelay = 1.5f;
		Item item = currAction.itemDirectUse;
		switch(item.type)
		{
		case ItemType.pizza:
		case ItemType.chicken:
		case ItemType.burger:
			
			flyDelay = 1f;
			// Food flies to this fighter's hp bar.
			goItem = FlyItem.FlyHpBarItem(stage, this.transform.position, item.type, this, item.effectValue, flyDelay);
			break;
			
		case ItemType.battery:
		case ItemType.thunder:
		case ItemType.nuclear:
			
			flyDelay = 1f;
			goItem = FlyItem.FlyPowerBarItem(stage, this.transform.position, item.type, this, item.effectValue, flyDelay);
			break;
			
		case ItemType.baseball:
		case ItemType.mace:
		case ItemType.ninja:
			// Weapon, poison and fist items target the human fighter.
			goItem = FlyItem.FlyWeaponItem(stage, this.transform.position, item.type, stage.GetHumenFighter(), item.effectValue, flyDelay);
			break;
			
		case ItemType.poison:
		case ItemType.injector:
		case ItemType.dart:
			goItem = FlyItem.FlyPoisonItem(stage, this.transform.position, item.type, stage.GetHumenFighter(), item.effectSeconds, item.effectValue, flyDelay);
			break;
			
		case ItemType.fist:
		case ItemType.nunchakus:
		case ItemType.hammer:
			goItem = FlyItem.FlyFistItem(stage, this.transform.position, item.type, stage.GetHumenFighter(), item.effectSeconds, flyDelay);
			break;
			
		case ItemType.magnet:
		case ItemType.cleaner:
		case ItemType.jammer:
			
			// Magnet, cleaner and jammer go down the power-bar path on this fighter with a negated
			// effect value.
			goItem = FlyItem.FlyPowerBarItem(stage, this.transform.position, item.type, this, -item.effectValue, flyDelay);
			break;			
		}
		
		Vector3 scale = goItem.transform.localScale;
		// Negating x mirrors the flying item horizontally.
		scale.x = goItem.transform.localScale.x * (-1);
		goItem.transform.localScale = scale;
		
		timeDelay = base.gameObject.AddComponent<TimeDelay>();
		// The timer ends 0.2 seconds after the item lands, so each direct item use is followed by
		// a normal attack.
		timeDelay.delaySeconds = flyDelay+0.2f;
		timeDelay.OnTimeUpEvent += new TimeDelay.EventHandle(OnGlowOver);
	}
	
	/*
	 * 获取AI下步走法
	 */
	public override void Excute()
	{
		// An inactive fighter does nothing this turn.
		if(IsActive() == false) { return; }
		
		currAction = GetCurrAction();
		if(currAction.attackType == AttackType.bigShot)
		{
			// Big shot damage is attack2 × bigShotRate × (95..104)/100, dealt at once with no
			// delay.
			float value = fighterInfo.attack2*restraintInfo.bigShotRate*(95 + UnityEngine.Random.Range(0, 10))/100;
			AddAttackBigShot(value);
			return ;
		}
		
		// Needs both the event and a chosen item; otherwise it falls through to the star-target
		// and normal-attack branches.
		if(currAction.aiEvent == AiEvent.useItemDirect && currAction.itemDirectUse != null)
		{
			UseItemDirect();
			return ;
		}
		else if(currAction.actionStars != null && currAction.actionStars.Count>0)
		{
			for(int i=0; i<currAction.actionStars.Count; i++)
			{
				// 1s 敌人丢出道具，依次消失在场上(道具凭空消失，显示拖挖机拖走动画)
				GameObject goGlow = null;
				// One glow is spawned per target star, starting from this fighter's position.
				GameTool.LoadPrefabAsGameObject(ref goGlow, "glowFromAiFighter", null);
				GlowFromAiFighter glow = goGlow.GetComponent<GlowFromAiFighter>();
				glow.transform.position = this.transform.position;
				glow.type = currAction.glowType;
				glow.targetStar = currAction.actionStars[i];
			}
			timeDelay = base.gameObject.AddComponent<TimeDelay>();
			// A steal waits 2.8 seconds; destroy and blocker glows wait 1.3 seconds before the
			// follow-up normal attack.
			timeDelay.delaySeconds = 2.8f;
			if(currAction.glowType == GlowType.destroyItem || currAction.glowType == GlowType.addChain || currAction.glowType == GlowType.addIronBlock || currAction.glowType == GlowType.addIce)
			{
				timeDelay.delaySeconds = 1.3f;
			}
			timeDelay.OnTimeUpEvent += new TimeDelay.EventHandle(OnGlowOver);
			return ;
		}
		else if(currAction.attackType == AttackType.normal)
		{
			// Same damage formula as OnGlowOver, applied without any delay.
			float value = fighterInfo.attack1*restraintInfo.normalAttackRate*(100 + UnityEngine.Random.Range(0, 50))/100;
			AddAttackNormal(value);
			return ;
		}
	}
	
}
