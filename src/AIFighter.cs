/*
 * Base AI fighter holding skill events, block placements, directly used items and restraint data;
 * subclasses override Excute.
 */
using UnityEngine;
using System.Collections.Generic;

// 战斗人物---PVE的战斗AI
public class AIFighter : Fighter
{
    public List<AiEventStruct> aiEvents;//PVE的技能

    public List<AiPutBlockStruct> aiPutBlockEvent;//PVE的战场机关

    //pvp独有
    public List<Item> directUseItems;

    public AiFighterAmplification restraintInfo;

    public virtual void Excute()
    {

    }
}
