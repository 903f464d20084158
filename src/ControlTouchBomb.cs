/*
 * Turns a tap or click on a primer star into a detonation and reports whether one happened. On
 * Android and iOS, only a single touch in its Began phase counts. On every other platform, the
 * release of the left mouse button counts. Both paths cast a ray from the main camera, take the
 * Star on the hit collider, and return true only when TouchBombBoom runs.
 */
using UnityEngine;

public class ControlTouchBomb : ControlBase {
    public ControlTouchBomb()
	{

	}

    public override bool Excute(Stage stage)
    {
        RaycastHit hit;

        if (Application.platform == RuntimePlatform.Android
            || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // Multi-touch or no touch is ignored, so a pinch does not trigger a bomb.
            if (Input.touchCount != 1)
            {
                return false;
            }
            Touch touch = Input.GetTouch(0);

            if (touch.phase == TouchPhase.Began)
            {
                Ray touchRay = Camera.main.camera.ScreenPointToRay(touch.position);
                if (Physics.Raycast(touchRay, out hit))
                {
                    Star star = hit.collider.gameObject.GetComponent<Star>();
                    if (star)
                    {
                        // A star under an iron block cannot be touched, so the tap returns false
                        // with no effect.
                        if (stage.IsUnderIronBlock(star.row, star.col))
                        {
                            return false;
                        }

                        if (star.name == "star_Primer")
                        {
                            // A chained primer takes two taps: the first only strips the chain and
                            // returns false, and the next one detonates it.
                            if (star.IsUnderChain())
                            {
                                star.RemoveChain();
                                return false;
                            }
                            star.TouchBombBoom();
                            return true;
                        }
                    }
                }
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            Ray touchRay = Camera.main.camera.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(touchRay, out hit))
            {
                Star star = hit.collider.gameObject.GetComponent<Star>();
                if (star)
                {
                    if (stage.IsUnderIronBlock(star.row, star.col))
                    {
                        return false;
                    }
                    if (star.name == "star_Primer")
                    {
                        if (star.IsUnderChain())
                        {
                            star.RemoveChain();
                            return false;
                        }
                        star.TouchBombBoom();
                        return true;
                    }
                }
            }
        }

        return false;
       
    }
}
