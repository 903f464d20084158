/*
 * Holds one action's glow and attack types, direct-use item, star list and AI event.
 */
using System.Collections.Generic;

public class ActionStruct
{
    public GlowType glowType;
    public AttackType attackType;
    public Item itemDirectUse;
    public List<Star> actionStars = new List<Star>();

    public AiEvent aiEvent;
}
