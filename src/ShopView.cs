/*
 * Shop screen that shows the banner for its ShopType, asks its ShopController for item data and
 * fills a grid with one ShopItemView per matching Mall. InitView must run after controller is set,
 * because GetDate and FillMall reach it through _controller. When the view is opened through
 * Create it is a standalone UI, and Back reports the gem count to succee and destroys the view;
 * otherwise Back hands navigation to the controller.
 */
using UnityEngine;




using System.Collections.Generic;



using LitJson;
using System;

public class ShopView : BaseView



{
    public UICenterOnChild centerOnChild;

    public ShopType shopType = ShopType.COIN;

    public GameObject grid;

    public GameObject item;

    public UISprite banner;

    public GameObject mask1;

    public UILabel orderInfo;



    public UIButton buttonOK;



    public UIScrollView scrollView;

    public int succeedShowTime = 1;



    public System.Action<int> succee;



    public GameObject bannerCoin;

    public GameObject bannerGem;

    public GameObject bannerHeart;

    public GameObject tip;

    public ReqOrder reqOrder = new ReqOrder();

    public ReqMall reqMall = new ReqMall();



    public int gemNum;

    public bool isUI;



    public static ShopView current = null;

    public static ShopView fuck2;
    public void InitView(ShopType shopType)
    {
        // The most recently initialised view is kept in the static current.
        current = this;

        Debug.Log("shop view InitView");
        this.shopType = shopType;


        // All banners and the tip are hidden first, so that only the banner matching shopType is
        // shown; a type not listed in the switch leaves them all hidden.
        bannerCoin.SetActive(false);
        bannerGem.SetActive(false);
        bannerHeart.SetActive(false);
        tip.SetActive(false);



        switch (shopType)
        {
            case ShopType.COIN:
                bannerCoin.SetActive(true);

                break;

            case ShopType.GEM:

                bannerGem.SetActive(true);

                break;

            case ShopType.HEART:

                bannerHeart.SetActive(true);

                break;

        }

        GetDate();

        scrollView.OnScrollBar();

    }


    public static ShopView Create()
    {

        ShopController controller = new ShopController(UIManager.instance.gameObject,ShopType.GEM);

        ShopView view = (ShopView)controller.view;



        // isUI makes Back destroy this view instead of calling DoMoveBack.
        view.isUI = true;





        return view;
    }
    public void Back()

    {

        if (isUI)

        {

            // gemNum is passed to succee and then reset to 0; when there is no succee, the value
            // is kept.
            if (succee != null)

            {

                succee(gemNum);

                gemNum = 0;

            }

            Destroy(gameObject);

        }

        else

        {

            controller.DoMoveBack();
        }

    }



    void GetDate()

    {

        // COIN and HEART share one request, and GEM has its own.
        switch (shopType)

        {

            case ShopType.COIN:

                _controller.GetHeartAndCoinDate();

                break;

            case ShopType.GEM:

                _controller.GetGemDate();

                break;

            case ShopType.HEART:

                _controller.GetHeartAndCoinDate();

                break;

        }

    }



    public void FillMall(List<Mall> listMall)

    {

        // The controller filters the list down to this view's shopType before any items are built.
        List<Mall> list = _controller.SelectByType(listMall, shopType);

        int i = 0;



        foreach (Mall mall in list)

        {

            GameObject itemview = NGUITools.AddChild(grid, item);
            ShopItemView shopItemView = itemview.GetComponent<ShopItemView>();
            // Every item shares the one ShopMask found on mask1.
            shopItemView.shopMask = mask1.GetComponent<ShopMask>();

            if (shopType == ShopType.HEART)

            {

            }

            shopItemView.Mall = mall;

            shopItemView.shopView = this;

        }

        // Reposition lays out the children added above.
        grid.GetComponent<UIGrid>().Reposition();

    }

    private ShopController _controller

    {

        get

        {

            // This is a direct cast, so a controller of another type throws InvalidCastException.
            return (ShopController)controller;

        }

    }

}
