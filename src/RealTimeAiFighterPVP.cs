/*
 * Runs a computer-controlled opponent in real-time PVP. During the Gaming phase, Update counts
 * down the attack period, and when it expires Excute asks GetCurrAction for one action. A full
 * power bar yields a big shot. Otherwise an event drawn from aiEnventStack picks between flying an
 * item, glowing a blocker or item effect onto a random board star, or a plain normal attack. The
 * glow and item paths add a TimeDelay whose expiry calls OnGlowOver for the follow-up damage. Hp
 * and damage are scaled by aiFighterAmplification.
 */
using UnityEngine;
using System.Collections.Generic;
using Spine;

public class RealTimeAiFighterPVP : RealTimeAiFighter
{
    //特殊攻击技相关
    #region 
    public List<AiEventStruct> aiEnventStack;
    /// <summary>
    /// Blocker choices with weights, drawn by GetAiPutBlockStruct when the putBlcokOnStar event is
    /// picked.
    /// </summary>
    public List<AiPutBlockStruct> aiPutBlockStack;
    /// <summary>
    /// May be null or empty, in which case GetDirectUseItem returns null and Excute skips the item
    /// branch.
    /// </summary>
    public List<Item> visibleUseItemStack;//要直接播放的道具
    public AiFighterAmplification aiFighterAmplification;//收到的倍增设置
    /// <summary>
    /// Set by UseItemDirect or Excute. OnGlowOver unsubscribes from it when it fires.
    /// </summary>
    private TimeDelay timeDelay;
    /// <summary>
    /// Action chosen by the latest Excute, and read afterwards by UseItemDirect.
    /// </summary>
    private ActionStruct currAction;

    public override void SetHp()
    {
        // Current and max hp get the same scale, so the bar starts full; e.g. hp 200 at rate 1.5
        // gives 300 of 300.
        hpBar.valueCurr = fighterInfo.hp * aiFighterAmplification.hpRate;
        hpBar.valueMax = fighterInfo.hp * aiFighterAmplification.hpRate;
    }

    public override void OnAttackOver()
    {
        
    }

    

    /// <summary>
    /// Builds the action for one attack tick, defaulting to a normal attack carrying whatever event
    /// the draw returns. A full power bar returns a big shot before any event is drawn.
    /// Star-targeting events add a star only when a suitable candidate exists, so with none,
    /// Excute's star check fails and it falls back to a normal attack.
    /// </summary>
    public ActionStruct GetCurrAction()
    {
        ActionStruct action = new ActionStruct();
        action.attackType = AttackType.normal;

        //判断是否有大招
        if (powerBar.valueCurr >= powerBar.valueMax)
        {
            action = MakeBigShot();
            return action;
        }


       

        //对当前屏内角色下效果
        AiEventStruct aiEventStruct = GetAiEventStruct();
        // When no threshold is hit, the default struct comes back, so aiEvent holds its enum's
        // default value.
        action.aiEvent = aiEventStruct.aiEvent;

        List<Star> allStars = stage.GetStarsList();
        // Picked before the switch so the blocker cases can share it; the item cases replace it
        // with a filtered pick.
        int randomIndex = Random.Range(0, allStars.Count);
        Star randomStar = allStars[randomIndex];

       

        switch (action.aiEvent)
        {
            case AiEvent.useItemDirect:
                action.itemDirectUse = GetDirectUseItem();
                break;
            case AiEvent.putBlcokOnStar:

                {
                    AiPutBlockStruct blockStruct = GetAiPutBlockStruct();
                    // Blocker types other than ice, chain and iron add no star and set no glow.
                    switch (blockStruct.type)
                    {
                        case BlockerType.ice:
                            {
                                action.actionStars.Add(randomStar);
                                action.glowType = GlowType.addIce;
                                break;
                            }
                        case BlockerType.chain:
                            {
                                action.actionStars.Add(randomStar);
                                action.glowType = GlowType.addChain;
                                break;
                            }
                        case BlockerType.iron:
                            {
                                action.actionStars.Add(randomStar);
                                action.glowType = GlowType.addIronBlock;
                                break;
                            }
                    }
                    break;

                }
            case AiEvent.destroyItem:

                // Candidates are unblocked stars holding any item, chained or not; missile and
                // primer items are then left out.
                List<Star> allStarsItem = GetAllItemStars(UnderChainType.notCare);
                List<Star> notMissilePrimerStarsItem = new List<Star>();
                for (int i = 0; i < allStarsItem.Count; i++)
                {
                    if (!allStarsItem[i].IsItemType(ItemType.missile) && !allStarsItem[i].IsItemType(ItemType.primer))
                    {
                        notMissilePrimerStarsItem.Add(allStarsItem[i]);
                    }
                    
                }

                if (notMissilePrimerStarsItem.Count > 0)
                {
                    int index = Random.Range(0, notMissilePrimerStarsItem.Count);
                    randomStar = notMissilePrimerStarsItem[index];
                    action.actionStars.Add(randomStar);
                    action.glowType = GlowType.destroyItem;
                }

                break;

            case AiEvent.stealAndUseItem:

                List<Star> allStarsStealable = GetAllItemStars(UnderChainType.notCare);
                List<Star> stealableStars = new List<Star>();
                for (int i = 0; i < allStarsStealable.Count; i++)
                {
                    Star star = allStarsStealable[i];
                    // Only these item types count as stealable; stars holding any other item are
                    // skipped.
                    if (star.IsItemType(ItemType.chicken) ||
                        star.IsItemType(ItemType.cleaner) ||
                        star.IsItemType(ItemType.dart) ||
                        star.IsItemType(ItemType.fist) ||
                        star.IsItemType(ItemType.hammer) ||
                        star.IsItemType(ItemType.injector) ||
                        star.IsItemType(ItemType.jammer) ||
                        star.IsItemType(ItemType.mace) ||
                        star.IsItemType(ItemType.magnet) ||
                        star.IsItemType(ItemType.ninja) ||
                        star.IsItemType(ItemType.nuclear) ||
                        star.IsItemType(ItemType.nunchakus) ||
                        star.IsItemType(ItemType.pizza) ||
                        star.IsItemType(ItemType.poison) ||
                        star.IsItemType(ItemType.thunder) ||
                        star.IsItemType(ItemType.burger) ||
                        star.IsItemType(ItemType.battery) ||
                        star.IsItemType(ItemType.baseball))
                    {
                        stealableStars.Add(star);
                    }

                }



                if (stealableStars.Count > 0)
                {
                    int index = Random.Range(0, stealableStars.Count);
                    randomStar = stealableStars[index];
                    action.actionStars.Add(randomStar);
                    action.glowType = GlowType.stealAndUseItem;
                }
                break;
        }   
        return action;
    }


    /// <summary>
    /// Builds a weight list parallel to aiPutBlockStack, index for index, and passes both to
    /// GameTool.xran.
    /// </summary>
    private AiPutBlockStruct GetAiPutBlockStruct()
    {
        List<int> weightList = new List<int>();
        for (int i = 0; i < aiPutBlockStack.Count; i++)
        {
            weightList.Add(aiPutBlockStack[i].weight);
        }
        AiPutBlockStruct blockStruct = GameTool.xran(aiPutBlockStack, weightList);
        return blockStruct;
    }

    /// <summary>
    /// Returns null for a null or empty stack. Otherwise it passes the items and their weights, in
    /// the same order, to GameTool.xran.
    /// </summary>
    private Item GetDirectUseItem()//看看是否有播放直接使用动画的道具
    {
        Item item = null;
        if (visibleUseItemStack != null&& visibleUseItemStack.Count>0)
        {
            List<int> weightList = new List<int>();
            for (int i = 0; i < visibleUseItemStack.Count; i++)
            {
                weightList.Add(visibleUseItemStack[i].weight);
            }
            item = GameTool.xran(visibleUseItemStack, weightList);
        }  
        return item;
    }

    /// <summary>
    /// Turns the rates into running totals on a 0-100 scale and returns the first event whose total
    /// is at or above a random roll. Example: rates 0.3 and 0.5 give thresholds 30 and 80, so a
    /// roll of 45 picks index 1 and a roll of 90 matches neither.
    /// </summary>
    private AiEventStruct GetAiEventStruct()
    {
        AiEventStruct aiEventStruct=new AiEventStruct();
        List<float> rateList = new List<float>();
        float count = 0;
        for (int i = 0; i < aiEnventStack.Count; i++)
        {
            count += aiEnventStack[i].rate*100;
            rateList.Add(count);
        }

        float randNum = Random.Range(0f,100f);
        // 999 marks that no threshold was reached. This happens when the rates sum below 1 and the
        // roll lands above the last total; the default struct is then returned.
        int currIndex = 999;
        for (int i = 0; i < rateList.Count; i++)
        {
            if (randNum <= rateList[i])
            {
                currIndex = i;
                break;
            }
        }

        if (currIndex != 999)
        {
            aiEventStruct = aiEnventStack[currIndex];   
        }


        return aiEventStruct;
    }


    /// <summary>
    /// Only attackType is set, so Excute takes its big shot branch before looking at events or
    /// stars.
    /// </summary>
    public ActionStruct MakeBigShot()
    {
        ActionStruct action = new ActionStruct();
        action.attackType = AttackType.bigShot;
        return action;
    }

    public ActionStruct MakeNormalAttack()
    {
        ActionStruct action = new ActionStruct();
        action.attackType = AttackType.normal;
        return action;
    }



    /// <summary>
    /// Returns the passed list itself when it holds num stars or fewer. Otherwise it draws num
    /// distinct stars at random and removes each one from the passed list, so the caller's list
    /// shrinks by num.
    /// </summary>
    private List<Star> GetStarsByCount(List<Star> stars, int num)//对必要数据进行过滤
    {
        List<Star> returnStars = new List<Star>();
        if (stars.Count <= num)
        {
            return stars;
        }
        for (int i = 0; i < num; i++)
        {
            int index = UnityEngine.Random.Range(0, stars.Count);
            returnStars.Add(stars[index]);
            stars.Remove(stars[index]);
        }
        

        return returnStars;
    }

    /// <summary>
    /// Narrows the board to unblocked stars whose item name starts with itemName. It then keeps
    /// only chained stars for yes, only unchained stars for no, and all of them for any other value
    /// such as notCare.
    /// </summary>
    private List<Star> GetStarsWithItemName(string itemName,UnderChainType underChainType)
    {


        List<Star> starList = stage.GetStarsList();

        starList = stage.FindStarsWithItemByNameStartWith(starList, itemName);
        starList = stage.FindStarNoBlock(starList);

        if (underChainType == UnderChainType.yes)
        {
            starList = stage.FindStarsWithChain(starList);
        }
        else if (underChainType == UnderChainType.no)
        {
            starList = stage.FindStarsWithNoChain(starList);
        }
        return starList;
    }

    /// <summary>
    /// Same filtering as GetStarsWithItemName, but it keeps every star holding any item.
    /// </summary>
    private List<Star> GetAllItemStars(UnderChainType underChainType)
    {
        List<Star> starList = stage.GetStarsList();
        starList = stage.FindStarsWithItem(starList);
        starList = stage.FindStarNoBlock(starList);
        if (underChainType == UnderChainType.yes)
        {
            starList = stage.FindStarsWithChain(starList);
        }
        else if (underChainType == UnderChainType.no)
        {
            starList = stage.FindStarsWithNoChain(starList);
        }
        return starList;
    }

    /// <summary>
    /// Same filtering, applied to stars that hold no item.
    /// </summary>
    private List<Star> GetStarsAllNoItemStars(UnderChainType underChainType)
    {
        List<Star> starList = stage.GetStarsList();
        starList = stage.FindStarsWithNoItem(starList);
        starList = stage.FindStarNoBlock(starList);
        if (underChainType == UnderChainType.yes)
        {
            starList = stage.FindStarsWithChain(starList);
        }
        else if (underChainType == UnderChainType.no)
        {
            starList = stage.FindStarsWithNoChain(starList);
        }
        return starList;
    }

    /// <summary>
    /// Fires when a TimeDelay from Excute or UseItemDirect runs out. It unsubscribes first so that
    /// each delay triggers this handler once, then deals the follow-up normal attack.
    /// </summary>
    private void OnGlowOver(object obj)
    {
        timeDelay.OnTimeUpEvent -= OnGlowOver;

        // Example: attack1 10 with rate 2 and a roll of 25 gives 10*2*125/100 = 25.
        float damageNormal = fighterInfo.attack1 * aiFighterAmplification.normalAttackRate * (100 + Random.Range(0, 50)) / 100f;

        MakeAttack(damageNormal);

    }

    /// <summary>
    /// Flies the chosen item from this fighter. Food goes to this fighter through FlyHpBarItem, and
    /// battery, thunder and nuclear go to it through FlyPowerBarItem, both with a 1 s flight. The
    /// other listed groups target the human fighter with a 1.5 s flight. Magnet, cleaner and jammer
    /// pass a negated effect value to FlyPowerBarItem.
    /// </summary>
    private void UseItemDirect()
    {
        GameObject goGlowFly = null;
        float flyDelay = 1.5f;
        Item item = currAction.itemDirectUse;
        switch (item.type)
        {
            case ItemType.pizza:
            case ItemType.chicken:
            case ItemType.burger:
                {
                    flyDelay = 1f;
                    goGlowFly = FlyItem.FlyHpBarItem(stage, transform.position, item.type, this, item.effectValue, flyDelay);
                    break;
                }
            case ItemType.battery:
            case ItemType.thunder:
            case ItemType.nuclear:
                {
                    flyDelay = 1f;
                    goGlowFly = FlyItem.FlyPowerBarItem(stage, transform.position, item.type, this, item.effectValue, flyDelay);
                    break;
                }
            case ItemType.baseball:
            case ItemType.mace:
            case ItemType.ninja:
                {
                    goGlowFly = FlyItem.FlyWeaponItem(stage, transform.position, item.type, stage.GetHumenFighter(), item.effectValue, flyDelay);
                    break;
                }
            case ItemType.poison:
            case ItemType.injector:
            case ItemType.dart:
                {
                    goGlowFly = FlyItem.FlyPoisonItem(stage, transform.position, item.type, stage.GetHumenFighter(), item.effectSeconds, item.effectValue, flyDelay);
                    break;
                }
            case ItemType.fist:
            case ItemType.nunchakus:
            case ItemType.hammer:
                {
                    goGlowFly = FlyItem.FlyFistItem(stage, transform.position, item.type, stage.GetHumenFighter(), item.effectSeconds, flyDelay);
                    break;
                }
            case ItemType.magnet:
            case ItemType.cleaner:
            case ItemType.jammer:
                {
                    goGlowFly = FlyItem.FlyPowerBarItem(stage, transform.position, item.type, stage.GetHumenFighter(), -item.effectValue, flyDelay);
                    break;
                }


        }

        // Mirrors the flying effect horizontally by negating its x scale.
        Vector3 scale = goGlowFly.transform.localScale;
        scale.x = goGlowFly.transform.localScale.x * (-1);
        goGlowFly.transform.localScale = scale;
        

        timeDelay = gameObject.AddComponent<TimeDelay>();
        // The follow-up attack waits 0.2 s past the flight, e.g. 1.2 s for food and energy items
        // and 1.7 s for the rest.
        timeDelay.delaySeconds = flyDelay + 0.2f;
        timeDelay.OnTimeUpEvent += OnGlowOver;
    }




    /// <summary>
    /// Carries out one attack tick, checking in priority order: big shot, direct item use, glows
    /// onto target stars, then a plain normal attack. Each branch returns, so only one happens per
    /// tick, and nothing happens while IsActive is false.
    /// </summary>
    private void Excute()
    {
        if (!IsActive())
            return;

        currAction = GetCurrAction();

        if (currAction.attackType == AttackType.bigShot)
        {
            // Finishing damage is scaled by 95-104%, e.g. attack2 100 at rate 1 with a roll
            // of 5 gives 100.
            float bigShotDamage = fighterInfo.attack2 * aiFighterAmplification.bigShotRate * (95 + Random.Range(0, 10)) / 100f;
            AddAttackBigShot(bigShotDamage);
            return;
        }

        // Needs a non-null item; with none available, the event falls through to the later checks.
        if (currAction.aiEvent == AiEvent.useItemDirect && currAction.itemDirectUse != null)
        {
            UseItemDirect();
            return;
        }

        if (currAction.actionStars != null && currAction.actionStars.Count > 0)
        {

            for (int i = 0; i < currAction.actionStars.Count; i++)
            {
                GameObject goItem = null;
                // One glow prefab is spawned per target star. It starts at this fighter and is
                // given its star and the chosen glow type.
                GameTool.LoadPrefabAsGameObject(ref goItem, "glowFromAiFighter");
                GlowFromAiFighter glowFromAiFighter = goItem.GetComponent<GlowFromAiFighter>();

                glowFromAiFighter.transform.position = transform.position;

                glowFromAiFighter.type = currAction.glowType;
                glowFromAiFighter.targetStar = currAction.actionStars[i];
            }
            timeDelay = gameObject.AddComponent<TimeDelay>();
            // The follow-up normal attack comes 2.8 s later for other glow types such as
            // stealAndUseItem, and 1.3 s later for the destroy and blocker glows.
            timeDelay.delaySeconds = 2.8f;

            if (currAction.glowType == GlowType.destroyItem ||
                currAction.glowType == GlowType.addChain ||
                currAction.glowType == GlowType.addIronBlock ||
                currAction.glowType == GlowType.addIce)
            {
                timeDelay.delaySeconds = 1.3f;
            } 

            timeDelay.OnTimeUpEvent += OnGlowOver;
            return;
        }

        // Reached when no earlier branch applied, e.g. an event with no eligible star. Damage is
        // attack1 times normalAttackRate times a factor of 100-149%.
        if (currAction.attackType == AttackType.normal)
        {
            float damageNormal = fighterInfo.attack1 * aiFighterAmplification.normalAttackRate * (100 + Random.Range(0, 50)) / 100f;
            MakeAttack(damageNormal);
            return;
        }

    }

    /// <summary>
    /// CheckDizzPoison still runs outside the Gaming phase, but the countdown, attacks and power
    /// charge stop. The bar is charged after the attack check, so a bar that fills this frame
    /// becomes a big shot on a later tick.
    /// </summary>
    public override void Update()
    {

        if (!this.isLive)
            return;
        CheckDizzPoison();

        if (stage.currPhase != GamePhase.Gaming)
            return;

        if (IsOnDizz())
            return;

      
        attackPeroidCountDown -= Time.deltaTime;
     
        if (attackPeroidCountDown < 0)
        {
            attackPeroidCountDown = attackPeroid;
            Excute(); 
        }
        powerBar.ChangeValue(powerBarSpeed * Time.deltaTime);
        InBaseUpdate();
    }

    #endregion

}
