/*
 * Copies server player records into the client's global state through a lazily created singleton.
 * Player fields are copied onto a UserData object, and the extended career data is pushed into
 * IsLandMenu and kept in Global.extra.
 */
using UnityEngine;

public class DataHelper {
	
	static DataHelper _instance;
	
	public static DataHelper instance {
		get {
			if (_instance == null) {
				_instance = new DataHelper ();
			}
			
			return _instance;
		}
	}
	
	public void InjectionPlayerToUser(UserData user , Player player) {
		
		// With a null user, a fresh UserData is created and stored as Global.USER_DATA before it
		// is filled. A non-null user is filled in place, and Global.USER_DATA is left untouched.
		if (user == null) {
			Global.USER_DATA = new UserData ();
			user = Global.USER_DATA;
		}
		
		user.id = player.playerId;
		
		user.head = player.head;
		
		user.name = player.name;
		
		user.level = player.level;

		user.exp = player.exp;

		
		user.energy = player.energy;
		
		user.gold = player.gold;
		
		user.diamond = player.diamond;
		
		user.engeryRecover = player.engeryRecover;

		user.levelMaxExp = player.levelMaxExp;

		// The recovery interval is scaled by 1000 and added to the last recovery time. For
		// example, 300 and 1,000,000 give 1,300,000.
		long nextRecoverTime = player.engeryRecover * 1000 + player.lastEnergyRecoverTime;
		user.nextRecoverEnegryTime = nextRecoverTime;

		user.servertime = player.serverTime;
	}

	public void InjectionPlayerExtend(PlayerExtend extra) {
		IsLandMenu.GetInstance().sectionInfo = extra.careerInfo;
		IsLandMenu.GetInstance().maxChapter = extra.maxChapter;
		IsLandMenu.GetInstance().maxSection = extra.maxSection;

		Global.extra = extra;
	}
}
