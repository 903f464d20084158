/*
 * Builds the head-picture chooser from the configured head list, tracks which item is selected,
 * and sends the chosen head to the server after a confirmation dialog. Start spawns one item per
 * configured head into one of three grids by its type (0, 1 or 2), keeps the first item of each
 * grid as that tab's default, and preselects the first type-0 item. Toggle changes and item clicks
 * both move the selection through currChooseHead and priveHead. ButtonOK opens the shared mask,
 * and its OK runs QeqSetHead. The server reply lands in IsSucced, which closes the mask after a
 * one-second timer through HideMask.
 */
using UnityEngine;

public class ChangeHead : MonoBehaviour {
	public PreInfoHeadItem freeHead;
	public PreInfoHeadItem coolHead;
	public PreInfoHeadItem jbHead;
	/// <summary>
	/// The item currently marked as chosen, whose headId is what QeqSetHead sends;
	/// PreInfoHeadItem.OnClick also writes it.
	/// </summary>
	public PreInfoHeadItem currChooseHead;
	public PreInfoHeadItem priveHead;
	public UIToggle freeToggle;
	public UIToggle coolToggle;
	public UIToggle jbToggle;
	public UILabel labInfo;
	public UISprite coin;
	public UISprite gem;
	public UILabel price;
	public PerInfoMask mask;
	public int[] freeHeadId;
	public int[] coolHeadId;
	public int[] jbHeadId;

	public GameObject freeGrid;
	public GameObject coolGrid;
	public GameObject jbGrid;
	public GameObject prefab_HeadItem;
	public UISprite head;
	/// <summary>
	/// Tab index sent with the request: 0, 1 or 2, matching the UserHead.type values used to fill
	/// the grids, and set in OnChange.
	/// </summary>
	public int type;
	// Use this for initialization
	void Start () {

		freeToggle.onChange.Add(new EventDelegate(OnChange));
		coolToggle.onChange.Add(new EventDelegate(OnChange));
		jbToggle.onChange.Add(new EventDelegate(OnChange));
		foreach (UserHead head in Global.SYS_CONFIG.userHeads)
		{
			GameObject obj = null;
			PreInfoHeadItem item = null;
			// Heads of any type other than 0, 1 or 2 get no item, so item stays null and the block
			// below is skipped.
			if (head.type==0)
			{
				obj = NGUITools.AddChild(freeGrid,prefab_HeadItem);
				item = obj.GetComponent<PreInfoHeadItem>();
				if (freeHead==null)
				{
					freeHead = item;
				}
			}
			else if (head.type==1)
			{
				obj = NGUITools.AddChild(coolGrid,prefab_HeadItem);
				item = obj.GetComponent<PreInfoHeadItem>();
				obj.GetComponent<UISprite>().spriteName = "head frame_02";
				if (coolHead==null)
				{
					coolHead = item;
				}

			}
			else if (head.type==2)
			{
				obj = NGUITools.AddChild(jbGrid,prefab_HeadItem);
				item = obj.GetComponent<PreInfoHeadItem>();
				obj.GetComponent<UISprite>().spriteName = "head frame_03";
				if (jbHead==null)
				{
					jbHead = item;
				}
			}
			if (item!=null)
			{
				item.head.spriteName = "picture_"+head.id;
				item.changeHead = this;
				item.headId = head.id;
			}

		}	
		// Start needs at least one type-0 head, because freeHead is the first one spawned and is
		// marked at once.
		currChooseHead = freeHead;
		currChooseHead.IsChoosed = true;
		priveHead = currChooseHead;
	}

	public void Init()
	{
	}
	bool isInArray(int v,int[] array)
	{
		foreach (int id in array)
		{
			if (id==v)
			{
				return true;
			}
		}
		return false;
	}
	public void Close()
	{

		this.gameObject.SetActive(false);
	}

	public void OnChange()
	{
		// The old mark is cleared before the new item is picked, so only one item shows the chosen
		// sprite.
		priveHead = currChooseHead;
		priveHead.IsChoosed=false;
		// The cost display is reset here, and only the active tab's branch turns its currency icon
		// and price back on.
		coin.gameObject.SetActive(false);
		gem.gameObject.SetActive(false);
		price.text = string.Empty;
		// These checks are independent ifs, so if several toggles report true, the last one wins.
		if (freeToggle.value==true)
		{
			currChooseHead = freeHead;
			labInfo.text = "本次是免费的";
			type = 0;
		}
		if (coolToggle.value==true)
		{
			currChooseHead = coolHead;
			labInfo.text = "本次更换消耗";
			coin.gameObject.SetActive(true);
			price.text = "[fde401]"+"x"+5000+"[-]";

			type = 1;
		}
		if (jbToggle.value==true)
		{
			currChooseHead = jbHead;
			labInfo.text = "本次更换消耗";	
			gem.gameObject.SetActive(true);
			price.text = "[03f4ff]"+"x"+100+"[-]";
			type = 2;
		}
		currChooseHead.IsChoosed = true;
		
	}
	
	public void ButtonOK()
	{
		mask.Info = "你确定要更改为此头像（此操作不可逆）！";
		mask.SetBtn = true;
		// Assigning with = replaces any earlier handler, and QeqSetHead removes itself again so
		// that a later dialog does not resend.
		mask.onOk = QeqSetHead;
		mask.Show();
	}
	public void QeqSetHead()
	{
		mask.Hide();
		mask.onOk -= QeqSetHead;
		ReqSetting reqSetting = new ReqSetting();
		// IsSucced receives the outcome, and meanwhile the mask is shown again without buttons
		// because Hide cleared them.
		reqSetting.UpdateUserHead(IsSucced,type,currChooseHead.headId);
		mask.Info = "现在更改";
		mask.Show();

	}

	public void IsSucced(bool flag)
	{
		if (flag==true)
		{
			mask.Info = "更改成功";
			head.spriteName = currChooseHead.head.spriteName;
			this.gameObject.SetActive(false);
		}
		else
		{
			mask.Info = "更改失败";
		}
		// A one-second TimerCountDown on the mask's object fires HideMask, which removes the timer
		// again.
		TimerCountDown time = mask.gameObject.AddComponent<TimerCountDown>();
		time.totalSeconds = 1;
		time.OnOver += HideMask;
	}
	public void HideMask()
	{
		// Finds the timer added in IsSucced and detaches it before destroying it, so no further
		// OnOver reaches this object.
		TimerCountDown time = mask.GetComponent<TimerCountDown>() ;
		if (time != null)
		{
			time.OnOver -= HideMask;
			Destroy(time);
		}
		mask.Hide();
	}

}
