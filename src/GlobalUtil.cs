/*
 * Provides static helpers that look up the player's star data for sections and switch back to the
 * login or main screen. Section lookups take career info from Global.extra, or from
 * Global.playerExtra.playerExtend when extra is null. A failed lookup yields a zero-star result
 * instead of an exception.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;

public class GlobalUtil {


	//返回当前所在小节的星级情况
	public static int getMaxStar() {
		// Finds the tiny-section definition whose sectionId matches the current section and takes
		// its doorType. A doorType of 5 returns 5 without consulting saved stars.
		int currSectionDoorType = (from a in Global.SYS_CONFIG.tinySection
		                       where a.sectionId == Global.CURR_SECTIONDATA.sectionId
		                       select a).FirstOrDefault().doorType;

		//目标分数小节不保存星级
		if (currSectionDoorType == 5) {
			return 5;
		}

		List<SectionInfo> careerInfo;
		if(Global.extra == null){
			careerInfo = Global.playerExtra.playerExtend.careerInfo;
		}else{
			careerInfo = Global.extra.careerInfo;
		}
		try {

			// First throws when no career entry matches, and the catch turns that into 0 stars.
			SectionInfo sectionInfo = (from a in careerInfo
			                           where a.sectionId == Global.CURR_SECTIONDATA.sectionId
			                           select a).First();
			return sectionInfo.star;

		} catch 

		(Exception e) {
			return 0;
		}
	}


	/// <summary>
	/// Treats sectionId as 1-based and returns whatever entry sits at index sectionId - 1; the
	/// entry's own sectionId is not compared.
	/// </summary>
	public static SectionInfo getSectionInfo(int sectionId) {

		List<SectionInfo> careerInfo;
		if(Global.extra == null){
			careerInfo = Global.playerExtra.playerExtend.careerInfo;
		}else{
			careerInfo = Global.extra.careerInfo;
		}
		try {
			SectionInfo sectionInfo = careerInfo[sectionId - 1];
			
			return sectionInfo;
			
		} catch (Exception e){
			// For an out-of-range id, a zero-star placeholder is built. It is added to the career
			// list only if it is exactly the next entry. For example, with 3 entries, id 4 is
			// appended and the list grows to 4, while id 6 is returned but not stored.
			SectionInfo sectionInfo = new SectionInfo();
			sectionInfo.sectionId = sectionId;
			sectionInfo.star = 0;
			
			if (careerInfo != null && sectionId - 1 == careerInfo.Count) {
				careerInfo.Add(sectionInfo);
			}
			return sectionInfo;
		}


	}

	/// <summary>
	/// Closes the loading view, announces the logout, and clears both account stores before
	/// rebuilding the start screen. CreateFirstMoudle discards every screen on the stack.
	/// </summary>
	public static void ReturnToLoginUI(){
		UILoading.Close();
		GlobalManager.instance.eventController.sendPushLoginOutEvent();
		AccountModel.Clear();
		AccountManager.instance.Clear();  //注销用户
		UIManager.instance.CreateFirstMoudle( new StartGameController() );
		Debug.Log("ReturnToLoginUI");
	}
	
	/// <summary>
	/// Goes back to the main menu only while user data exists; otherwise it falls back to the login
	/// flow.
	/// </summary>
	public static void ReturnToMainUI(){
		UILoading.Close();
		if(Global.USER_DATA != null){
			Debug.Log("ReturnToMainUI");
			UIManager.instance.BackMainMenu();
		}else{
			ReturnToLoginUI();
		}
	}
}
