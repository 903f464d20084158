/*
 * Pairs an opponent's fighter data with its user data.
 */
using UnityEngine;

public class PKUserData {

	public FighterData fighterData;
	public UserData userData;

	public PKUserData (FighterData fighterData,UserData userData) {
		this.fighterData = fighterData;
		this.userData = userData;
	}
}
