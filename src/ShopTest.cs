/*
 * Test harness driven by keys and buttons. Key A builds sample achievements and saves them, key B
 * closes the shop item mask, and the public methods open other screens or run a coroutine over the
 * wrap content's children.
 */
using UnityEngine;

using System.Collections;

using System.Collections.Generic;

using LitJson;




public class ShopTest : MonoBehaviour

{

    public GameObject shop;

    public GameObject parent;

    public ShopController cs;

    public Loading loading;

    public float f = 0f;

    public float v = 0f;

    public UIScrollView scroll;

    public  MyWrapContent myWrapContent;

    public UISprite head;

    private void Start()

    {

    }



    private void Update()

    {



        if(Input.GetKeyUp(KeyCode.A))

        {

            // Ids run from 1 to 44, so 44 achievements are saved under "ACHLIST". Only ids 1 to 5
            // are unlocked, because isLock is true for any i above 5.
            List<AchievementModel> test = new List<AchievementModel>();

            for (int i = 1; i<45; i++)

            {

                AchievementModel ach = new AchievementModel();

             ach.id = i;

             ach.info = "this is skills's info  " + i;

             ach.name = "skills"+i;

                ach.isLock = i>5?true:false;

             test.Add(ach);

            }

            XmlUtils.Save<List<AchievementModel>>("ACHLIST", test);

        }

        if(Input.GetKeyUp(KeyCode.B))

        {

            ShopItemView.CloseMask();

        }

    }

    public void list()

    {

        new ListController().DoInit();

    }

    public void LuckDraw()

    {

    }



    void GetSkills(int skill)

    {

        print("抽得的技能：" + skill);
    }



    public void ShowCoin()

    {

    }



    public void ShowGem()

    {

        // Constructing the controller is the whole action, and the instance is not kept.
        new FightingBeforeLoadingController(FightingType.PVE);

    }



    public void ShowHeart()

    {



        new GameStartLoadingController();

    }



    public void showAch()

    {

        new UIAchievementControl().DoInit();

    }



    public void SetScroll()

    {

    }

    public void showSkill()

    {

        StartCoroutine(move());

    }



    IEnumerator move()

    {

        // Moves the head sprite onto each child of myWrapContent in turn, one every 0.1 seconds.
        // It reparents the sprite and zeroes its local position so that it sits at the child's
        // origin.
        for (int i = 0; i < myWrapContent.transform.childCount; i++)

        {

            head.gameObject.SetActive(true);

            yield return new WaitForSeconds(0.1f);



            head.transform.parent = myWrapContent.transform.GetChild(i).transform;



            head.transform.localPosition = Vector3.zero;

        }


    }
        void onChange(float v)

    {

        Debug.Log(v);

    }

    void OnChang(float v)

    {
        Debug.Log(v);

    }

    void OnFinish()

    {

        Debug.Log("is finish");

    }

}
