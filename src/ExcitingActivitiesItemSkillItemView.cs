/*
 * Fills one reward cell of a gift pack with the skill sprite for the parsed id and an "x" count
 * label.
 */
using UnityEngine;

public class ExcitingActivitiesItemSkillItemView : MonoBehaviour 
{
    public UISprite spSkill;
    public UILabel lbNum;
    public void InitView(MaillContentModel model)
    {
        int skill_id = int.Parse(model.skillid);
        spSkill.spriteName = NewUIEmailItem.Show(skill_id);
        lbNum.text = "x"+model.num;
    }
}
