/*
 * Mission requests routed "ReqMission.<method>". ReceiveBonus sends no arguments, and its callback
 * takes one MailAward and a list of MailAward.
 */
using System;
using System.Collections.Generic;

public class ReqMission : AbsRequest
{
	public void Query(Action<Mission> callback)
	{
		Send(callback, "ReqMission.Query");
	}

	public void ReceiveAward(Action<bool, int> callback, int defineId)
	{
		Send(callback, "ReqMission.ReceiveAward", defineId);
	}

	public void ReceiveBonus(Action<MailAward, List<MailAward>> callback)
	{
		Send(callback, "ReqMission.ReceiveBonus");
	}
}
