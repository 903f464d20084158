/*
 * Opens the shop panel on a given tab and supplies the view with goods. Gems come through an order
 * query. Hearts and coins come from Global.mallSellInfo when it already has entries, otherwise
 * from a mall query. SelectByType filters a goods list down to one tab.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
public class ShopController : BaseController {
	private GameObject parent; 
	public ShopType shopType;
	//当前的视图（界面）控制器
	private static BaseController stateController;

	private List<Mall> listMall = new List<Mall>();
	public ShopController(GameObject parent,ShopType shopType)
	{
		this.parent = parent;
		this.shopType = shopType;
		GameObject panel = UIManager.instance.ShowPanel("Shop/Prefab_Shop","001");
		view = panel.GetComponent<ShopView>();
		view.controller = this;
		((ShopView)view).InitView(shopType);
	}

	
	/// <summary>
	/// 打开商城窗口
	/// </summary>
	public static void show(ShopType shoptype)
	{
		
		ShopController controller = new ShopController(UIManager.instance.gameObject,shoptype);
		controller.type = MoudleType.window;
		UIManager.instance.NextMoudle(controller);
		
	}
	public void GetGemDate()
	{
		((ShopView)view).reqOrder.QueryOrderMall(((ShopView)view).FillMall);
	}
	public void GetHeartAndCoinDate()
	{
		// A filled cache skips the network request.
		if (Global.mallSellInfo.Count>0)
		{
			((ShopView)view).FillMall(Global.mallSellInfo);
		}
		else
		{
			((ShopView)view).reqMall.QueryMall(((ShopView)view).FillMall);
		}
	}
	/// <summary>
	/// 根据类型挑选商品
	/// </summary>
	/// <returns>The by type.</returns>
	/// <param name="list">List.</param>
	/// <param name="type">Type.</param>
	public List<Mall> SelectByType(List<Mall> list,ShopType type)
	{
		List<Mall> newlist = new List<Mall>();
		// Each case maps the enum to its own integer value, and goods are kept when buyType equals
		// it.
		int num = -1;
		switch (type) {
		case ShopType.COIN:
			num = (int)ShopType.COIN;
			break;
		case ShopType.GEM:
			num = (int)ShopType.GEM;
			break;
		case ShopType.HEART:
			num = (int)ShopType.HEART;
			break;
		}
		foreach (Mall mall  in list) {
			if (mall.buyType == num) {
				newlist.Add(mall);
			}
		}
		return newlist;
	}
}
