/*
 * Base for stage overlay animations; on destruction it removes itself from
 * stage.uplayerAnimations.
 */
using UnityEngine;
using System.Collections.Generic;

public class UpLayerAnimation : MonoBehaviour
{
    public Stage stage;

    public void InBaseOnDestry()
    {
        stage.uplayerAnimations.Remove(this);
    }

	public virtual void OnDestroy () {
        this.InBaseOnDestry();
	}
}
