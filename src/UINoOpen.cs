/*
 * Implements IMask with empty Show and Hide. Open posts a message through the global message
 * controller. Ins creates an instance lazily on first read, and the setter can replace it.
 */
using UnityEngine;

public class UINoOpen : MonoBehaviour, IMask {


    void IMask.Show()
    {
      
    }

    void IMask.Hide()
    {
       
    }

    static UINoOpen ins;
    public static UINoOpen Ins
    {
        get
        {
            if (ins == null)
            {
                ins = new UINoOpen();
            }
            return ins;
        }
        set
        {
            ins = value;
        }
    }
    
    public void Open()
    {
        GlobalManager.instance.messageController.Show("本模块未开放");
    }
    public void Close()
    {
       
    }
}
