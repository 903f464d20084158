/*
 * Shows one selectable head. InitView sets its picture and its click callback, changeState swaps
 * between the selected and not-selected sprites, and a click reports the item's id to the
 * callback.
 */
using System;
using UnityEngine;


public class StartGameHeadItemView : MonoBehaviour
{
    public UISprite spImage;

    public UISprite spSelect;

    public UISprite spNotSelect;

    
    
    Action<int> callback;
    int id;

    #region 生命周期函数
    /// <summary>
    /// Use this for initialization
    /// </summary>
    void Start()
    {

    }

    /// <summary>
    /// Update is called once per frame
    /// </summary>
    void Update()
    {

    }
    #endregion
    public void InitView(Action<int> callback, int id, bool isSelect)
    {
        this.callback = callback;
        this.id = id;
        // The sprite name is built from the id; for example, id 3 gives picture_3.
        spImage.spriteName = "picture_"+id.ToString();
        
        // Only the selected sprite is set here; spNotSelect stays as it was until changeState
        // runs.
        this.spSelect.gameObject.SetActive(isSelect);
    }

    public void changeState(bool isSelect)
    {
        if (isSelect)
        {
            this.spNotSelect.gameObject.SetActive(false);
            this.spSelect.gameObject.SetActive(true);
        }
        else
        {
            this.spNotSelect.gameObject.SetActive(true);
            this.spSelect.gameObject.SetActive(false);    
        }
    }

    void ClickItem()
    { 
        this.callback(id);
    }
}
