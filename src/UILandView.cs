/*
 * Hands its two prefabs to the IsLandMenu singleton and has it clone chapters and sections under
 * this object. InitView passes 0 and InitBack passes 1 to that clone call.
 */
using UnityEngine;

public class UILandView : BaseView {

	public GameObject prefabChapteObj;
	public GameObject prefabSectionObj;
	
	public UIIsLandMenuControl control;
	public override void InitView()
	{
		IsLandMenu.GetInstance().prefabChapter = prefabChapteObj;
		IsLandMenu.GetInstance().prefabSection = prefabSectionObj;
		IsLandMenu.GetInstance().CloneChapterAndSection(gameObject,0);
	}

    public void InitBack()
    {
        IsLandMenu.GetInstance().prefabChapter = prefabChapteObj;
        IsLandMenu.GetInstance().prefabSection = prefabSectionObj;
        IsLandMenu.GetInstance().CloneChapterAndSection(gameObject,1);
    }
}
