/*
 * When the glow arrives, it tells the target star, if it still exists, the glow's type, and it
 * does not raise OnGlowMoveOver.
 */
using UnityEngine;

public class GlowFromAiFighter : GlowBase
{
    protected override void OnMoveOver()
    {
        if (targetStar)
        {
            targetStar.OnAIFighterGlowInTouch(type);
        }
    }
}
