/*
 * Holds the outcome of a fight for the settlement screen. Building one also writes the same values
 * into the BalanceInstance singleton, so that object reflects whichever BalanceData was
 * constructed last.
 */
using UnityEngine;

public class BalanceData {
	
	
	public BalanceType balanceType = BalanceType.PVEFailure;
	
	public float expValue = 0;//经验值
	
	public float getPoints = 0;
	
	public int roleId;
	
	public bool isLastLevel;
	
	
	public BalanceData(BalanceType type,int roleid ,bool islastLv = false ,float expVal = 0 ,float points = 0)
	{
		BalanceInstance.GetInstance().balanceType = type;
		BalanceInstance.GetInstance().getPoints = points;
		// The experience argument is stored as the singleton's sliderValue, while this object
		// keeps it as expValue.
		BalanceInstance.GetInstance().sliderValue = expVal; 
		BalanceInstance.GetInstance().roleId = roleid;
		BalanceInstance.GetInstance().isLastLevel = islastLv;
		
		this.balanceType = type;
		this.roleId = roleid;
		this.isLastLevel = islastLv;
		this.expValue = expVal;
		this.getPoints = points;
	}
	
	
}
