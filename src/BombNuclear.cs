/*
 * Big-bomb upper-layer animation. It shakes the main camera when its Spine animation sends a
 * "damage" event, and on destroy it marks stars in a fixed area before running the base cleanup.
 */
using UnityEngine;

public class BombNuclear : UpLayerAnimation
{
	SkeletonAnimation self;
	SpinePlayOnce spinePlayOnce;

	void Start ()
	{
		spinePlayOnce = GetComponent<SpinePlayOnce> ();
		self = GetComponent<SkeletonAnimation> ();
		self.state.Event += OnAnimationEvent;
	}

	public override void OnDestroy ()
	{
		Star star = null;
		// The marked area is rows 0, 1 and 4 at columns 2–4, plus rows 2 and 3 at columns 1–5;
		// empty cells are skipped.
		for (int row = 0; row < 5; row++) {

			if (row == 0 || row == 1 || row == 4) {

				for (int col = 2; col < 5; col++) {

					star = stage.stars [row] [col];
					if (!star) {
						continue;
					}
					star.Mark ();
				}
			} else if (row == 2 || row == 3) {

				for (int col = 1; col < 6; col++) {
					star = stage.stars [row] [col];
					if (!star) {
						continue;
					}
					star.Mark ();
				}
			}
		}
		InBaseOnDestry ();
	}
	
	public void OnAnimationEvent (Spine.AnimationState state, int trackIndex, Spine.Event e)
	{
		if (e.ToString () == "damage") {
			// Shakes by up to 18 units on x and y for 1.2 seconds.
			iTween.ShakePosition (Camera.main.camera.gameObject, new Vector3 (18, 18, 0),1.2f);
		}
	}
}
