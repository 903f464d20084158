/*
 * Handles the account login form. A click checks that the name is not empty, then builds an
 * account with the password passed through Jump.Md5 and starts the main view's login coroutine.
 * Free play goes to the main view's fast login instead.
 */
using UnityEngine;

public class StartGameLoginView : MonoBehaviour
{
    public StartGameView mainView;
    public UIInput inputName;
    public UIInput inputPw;
    bool isCoolingDown;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    void codeDownOver()
    {
        isCoolingDown = false;
    }

    void EventLogin()
    {

        // Clicks within one second of the last accepted one are ignored; Invoke clears the flag by
        // calling the method by name.
        if (isCoolingDown)
        {
            return;
        }
        isCoolingDown = true;
        this.Invoke("codeDownOver", 1f);

        AccountBaseModel model = new AccountBaseModel();
        model.name = inputName.value;
        model.password = Jump.Md5(inputPw.value);
        model.method = AccountLoginType.fullLogin.ToString();


        StartCoroutine(this.mainView.WaitForRequestUserNameLogin(model));

    }

    void ClickLogin()
    {
        if (inputName.value.Length == 0)
        {
            GlobalManager.instance.messageController.Show("账号不能为空");
            return;
        }


        EventLogin();
    }

    void ClickFreePlay()
    {
        mainView.EventFastLogin(); 
    }
}
