/*
 * Converts touch and mouse input into a swap request on the Stage through stage.starSrc,
 * stage.starDest and stage.SwapStar. A touch Began picks the starting star and records
 * lastTouchPos. Dragging beyond half a star's height targets the neighbouring cell in the stronger
 * direction. Mouse input needs two clicks: one to select and one on an adjacent star. Stars under
 * an iron block, or not active, cannot take part. lastStarSrc holds the highlighted star so its
 * idle animation can be restored.
 */
using UnityEngine;

public class ControlMoveStarNoRound : ControlBase {


	/// <summary>
	/// ray and hit persist between calls.
	/// </summary>
	Ray ray;
	RaycastHit hit;
	Star lastStarSrc;
	public override bool Excute (Stage stage){

		bool isPosAvl = false;
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer){
			if(Input.touchCount == 1){
				Touch touch = Input.GetTouch(0);
				if(touch.phase == TouchPhase.Began){
					ray = Camera.main.camera.ScreenPointToRay(touch.position);
					if (Physics.Raycast (ray, out hit)) {
						// Starting a touch drops any earlier selection before the hit is tested.
						stage.starSrc = null;
						stage.starDest = null;

						Star starSrc = hit.collider.gameObject. GetComponent<Star>();
						if(starSrc){
							if(stage.IsUnderIronBlock(starSrc.row,starSrc.col) || !starSrc.IsActive()){
								stage.starSrc = null;				
								return false;
							}

							// isPosAvl reports true while a usable star is selected or being
							// dragged.
							isPosAvl = true;
							stage.starSrc = starSrc;
							starSrc.PlayShame();
							stage.lastTouchPos = touch.position;
							if(lastStarSrc){
								lastStarSrc.PlayAdle();
							}
							lastStarSrc = starSrc;

						}

					}
					
				}
				else if(touch.phase == TouchPhase.Moved)
				{
					ray = Camera.main.camera.ScreenPointToRay(touch.position);
					
					if(stage.starSrc)
					{
						isPosAvl = true;
						// The threshold is half of goStarV3Size.y, measured against lastTouchPos.
						if(Vector3.Distance(stage.lastTouchPos,touch.position) > (stage.goStarV3Size.y/2))
						{
							Vector3 dir = touch.position - stage.lastTouchPos;
							int destRow = stage.starSrc.row;
							int destCol = stage.starSrc.col;
							
							// The dominant axis wins, and the division yields +1 or -1. For
							// example, dir (-70, 20) reduces destCol by 1; equal magnitudes move
							// the row.
							if(Mathf.Abs(dir.x) > Mathf.Abs(dir.y))
							{
								destCol += (int)(dir.x/Mathf.Abs(dir.x));
							}
							else
							{
								destRow += (int)(dir.y/Mathf.Abs(dir.y));
							}
							
							// A target past the board edge returns true without clearing the
							// selection.
							if(destCol<0 || destRow<0|| destCol>stage.m_width-1 || destRow>stage.m_height-1)
								return isPosAvl;

							Star target =  stage.stars[destRow][destCol];	
							
							// The target is checked before it is stored, so starDest is only set
							// for a usable star; a refusal clears both fields.
							if(stage.IsUnderIronBlock(target.row,target.col) || !target.IsActive()){
								stage.starSrc = null;	
								stage.starDest = null;					
								return false;
							}

							stage.starDest = target;

							if(lastStarSrc){
								lastStarSrc.PlayAdle();
							}
							lastStarSrc = null;					
							stage.SwapStar();
							
						}
					}
					
				}
			}
		}else{
			if(Input.GetMouseButtonUp(0)){
				ray = Camera.main.camera.ScreenPointToRay(Input.mousePosition);
				if (Physics.Raycast (ray, out hit)){
					Star starSrc = hit.collider.gameObject. GetComponent<Star>();
					if(starSrc){
						if(stage.IsUnderIronBlock(starSrc.row,starSrc.col) || !starSrc.IsActive()){
							return false;
						}

						if(stage. starSrc ==null){
							
							stage.starSrc = starSrc;
							starSrc.PlayShame();
							if(lastStarSrc){
								lastStarSrc.PlayAdle();
							}
							lastStarSrc = starSrc;
							return true;
						}else if(IsBeside(stage.starSrc,starSrc)){
							
							stage.starDest = starSrc;
							if(lastStarSrc){
								lastStarSrc.PlayAdle();
							}
							lastStarSrc = null;					
							stage.SwapStar();
							return true;
							
						}else{
							// Clicking a star that is not adjacent replaces starSrc without
							// touching the animations or lastStarSrc, and returns false.
							stage.starSrc = starSrc;
						}
					}
				}else{
					// A click on empty space resets the selection.
					stage.starSrc = null;	
					stage.starDest = null;							
					return false;
				}
			}
		}
		
		return isPosAvl;
	}
	/// <summary>
	/// Gives true for cells sharing a row or column one step apart, and for the same cell. For
	/// example, (4,1) and (5,1) pass, while (4,1) and (5,2) fail.
	/// </summary>
	bool IsBeside(Star starSrc ,Star starDest){
		if(starSrc.row!=starDest.row && starSrc.col != starDest.col)
			return false;
		
		if(starSrc.row==starDest.row && Mathf.Abs(starSrc.col - starDest.col)>1)
			return false;
		
		if(starSrc.col==starDest.col && Mathf.Abs(starSrc.row - starDest.row)>1)
			return false;
		
		
		return true;
	}
}
