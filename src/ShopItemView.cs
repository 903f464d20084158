/*
 * One goods entry in the shop list. Assigning Mall fills the count and price labels and derives
 * the ShopType from buyType, which switches on one bought-goods icon and one cost icon. Buy pays
 * either through a server-created order handed to the Android activity's doPay, or by a direct
 * server purchase; both show a ShopMask. The outcome text stays up for shopView.succeedShowTime
 * seconds before OnOver hides the mask and returns the shop view.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShopItemView : MonoBehaviour {
	public UILabel labNum;
	public ShopView shopView;


	public GameObject buyTypeHeart;
	public GameObject buyTypeGem;
	public GameObject buyTypeCoin;
	public int delayTime;
	public int repeatRate;
	public GameObject costTypeGem;
	public GameObject costTypeRmb;
	public UILabel labPrice;
	public ShopMask shopMask;
	/// <summary>
	/// It is static so that CloseMask can hide the last shown mask without an instance; OnOver and
	/// CloseMask clear it.
	/// </summary>
	private static ShopMask currShiopMask = null;
	public static ShopMask CurrShiopMask{set{currShiopMask = value;}}
	private Mall mall;
	public Mall Mall{
		get{return mall;}
		set{Num = value.num;Price = value.cost;
			// buyType is turned into its decimal string and parsed by Enum.Parse, which accepts
			// numeric strings, so 1 maps to the ShopType with value 1; the backing field is set
			// last.
			Type = (ShopType)System.Enum.Parse(typeof(ShopType), System.Convert.ToString(value.buyType));mall = value;}
	}
	private PushDefault pushDefault;
	private int num;

	private ShopType type;
	public ShopType Type{
		get{return type;}
		set{
		buyTypeCoin.SetActive(false);
		buyTypeGem.SetActive(false);
		buyTypeHeart.SetActive(false);
		costTypeGem.SetActive(false);
		costTypeRmb.SetActive(false);
		// Every icon is switched off first, so only the pair for the new type stays on; a value
		// outside the three cases leaves all of them off.
		switch (value) {
		case ShopType.COIN:
			buyTypeCoin.SetActive(true);
			costTypeGem.SetActive(true);
			break;
		case ShopType.GEM:			
			buyTypeGem.SetActive(true);
			costTypeRmb.SetActive(true);
			break;
		case ShopType.HEART:			
			buyTypeHeart.SetActive(true);
			costTypeGem.SetActive(true);
			break;
		}
		
		type = value;}
	}
	public int Num{
		get{return num;}
		set{
		labNum.text = value+"";
		num = value;}
	}
	public int Price{
		set{
			labPrice.text = value+"";
		}
	}

	MessagerView messageView = new MessagerView();
	public void Buy()
	{
		// A costType of 1 goes through the order flow, and every other value buys directly.
		if (mall.costType == 1) {
			ReqOrder req = new ReqOrder();
			req.CreateOrder(GetOrder ,1, mall.mallId, "imei");
			CurrShiopMask = shopMask;
			shopMask.Info = ("等待生成订单...");
			((IMask)shopMask).Show();
		} else {
			ReqMall reqMall = new ReqMall();
			reqMall.Buy(Exchange, mall.mallId, 1);
			((IMask)shopMask).Show();
			CurrShiopMask = shopMask;
			shopMask.Info = "现在在购买...";
		}
	}
	void Exchange(bool flag)
	{
		if (flag==true)
		{
			shopMask.Info = "购买成功!";
		}
		else
		{
			shopMask.Info = "购买失败!";
		}
		AddCountDownTime();

	}

	void GetOrder(OrderInfo orderInfo)
	{
		if (orderInfo != null) {
			shopMask.Info = "生成订单成功，正在充值...";
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");//得到这个对象的工具类，装载在Jar中
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");//得到安装UnityActivity的contex.getCurrentActivity()方法
			jo.Call("doPay", new object[]{orderInfo.token,orderInfo.content});//调用安卓Java代码的doPay方法
			// OrderSuccess calls this again with false after the first success arrives.
			pushDefault = new PushDefault(this);
			pushDefault.PushOrderSuccess(OrderSuccess,true);
		}
		else{
			shopMask.Info = "生成订单失败!";
			shopMask.IsShowOk = true;
		}

	}
	public static void CloseMask()
	{
		if (currShiopMask!=null)
		{
			IMask mask = currShiopMask;
			if (mask!=null)
			{
				mask.Hide();
				currShiopMask = null;
			}
		}
	}
	void OrderSuccess(int i)
	{
		// The pushed value is stored as the view's gem count.
		shopView.gemNum = i;
		pushDefault.PushOrderSuccess(OrderSuccess,false);
		shopMask.Info = "充值成功!";
		AddCountDownTime();
	}
	//开始倒计时
	public void AddCountDownTime()
	{
		TimerCountDown time = this.gameObject.AddComponent<TimerCountDown>();
		time.totalSeconds = shopView.succeedShowTime;
		time.OnOver += OnOver;
	}
	public void OnOver()
	{
		IMask mask = shopMask;
		if (mask!=null)
		{
			mask.Hide();
			currShiopMask = null;
		}
		shopView.Back();
	}
	public void ExampleNoWaiting ()
	{
		
		ReqMall req = new ReqMall ();
		
		req.SetContext (SimpleContext.GetDefault ());
		
		req.QueryMall (TestBack);
		
	}

	void TestBack (List<Mall> list)
	{
	}

}
