/*
 * Sends ReqFighter.UnlockFighter with the fighter id, and the callback takes one PlayerFighter.
 */
using System;
using System.Collections.Generic;

public class ReqFighter : AbsRequest
{
	public void UnlockFighter(Action<PlayerFighter> callback, int fighterId)
	{
		Send(callback, "ReqFighter.UnlockFighter", fighterId);
	}
}
