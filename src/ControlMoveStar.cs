/*
 * Turns input into star swaps by filling stage.starSrc and stage.starDest and then calling
 * stage.SwapStar. On mobile, a touch Began selects the touched star and records lastTouchPos. A
 * Moved touch that has travelled far enough then targets the neighbour in the main drag direction
 * and swaps. With a mouse, one click selects and a click on an adjacent star swaps. Stars under an
 * iron block, or not active, are refused. lastStarSrc tracks the highlighted star so it can be
 * returned to idle.
 */
using UnityEngine;

public class ControlMoveStar : ControlBase {


	/// <summary>
	/// ray and hit are kept between calls.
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
						// A new touch on any collider clears the previous selection before
						// checking what was hit.
						stage.starSrc = null;
						stage.starDest = null;

						Star starSrc = hit.collider.gameObject. GetComponent<Star>();
						if(starSrc){
							if(stage.IsUnderIronBlock(starSrc.row,starSrc.col) || !starSrc.IsActive()){
								stage.starSrc = null;				
								return false;
							}

							// The return value is true while a valid star is selected or being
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
						// The drag must cover more than half of goStarV3Size.y, measured from
						// lastTouchPos.
						if(Vector3.Distance(stage.lastTouchPos,touch.position) > (stage.goStarV3Size.y/2))
						{
							Vector3 dir = touch.position - stage.lastTouchPos;
							int destRow = stage.starSrc.row;
							int destCol = stage.starSrc.col;
							
							// The larger component picks the axis, and dividing by its absolute
							// value gives ±1. For example, dir (30, -50) moves destRow by -1; a
							// tie goes to rows.
							if(Mathf.Abs(dir.x) > Mathf.Abs(dir.y))
							{
								destCol += (int)(dir.x/Mathf.Abs(dir.x));
							}
							else
							{
								destRow += (int)(dir.y/Mathf.Abs(dir.y));
							}
							
							// An off-board target returns true and keeps the selection, so the
							// drag can go on.
							if(destCol<0 || destRow<0|| destCol>stage.m_width-1 || destRow>stage.m_height-1)
								return isPosAvl;

							stage.starDest = stage.stars[destRow][destCol];

							// starDest is stored before this check; a blocked or inactive target
							// clears both fields and returns false.
							if(stage.IsUnderIronBlock(stage.starDest.row,stage.starDest.col) || !stage.starDest.IsActive()){
								stage.starSrc = null;	
								stage.starDest = null;					
								return false;
							}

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
							// A non-adjacent click only replaces starSrc. The animations and
							// lastStarSrc are unchanged, and the call returns false.
							stage.starSrc = starSrc;
						}
					}
				}else{
					// A click that hits nothing clears the selection.
					stage.starSrc = null;	
					stage.starDest = null;							
					return false;
				}
			}
		}
		
		return isPosAvl;
	}
	/// <summary>
	/// Returns true for orthogonal neighbours, such as (2,3) and (2,4), and also for the same cell.
	/// Diagonal cells such as (2,3) and (3,4) return false.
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
