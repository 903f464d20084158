/*
 * DoInit opens the Mail/Prefab_Email panel, links its NewUIEmailView back to this controller, and
 * then initialises the view.
 */
using UnityEngine;
using System.Security.Cryptography;

public class NewUIEmailControl : BaseController
{
  
          
    override public void DoInit()
    {
        
         GameObject emailManager = UIManager.instance.ShowPanel("Mail/Prefab_Email", "001");
         view = emailManager.GetComponent<NewUIEmailView>();      
        view.controller = this;
      
        view.InitView();

         

       

    }
}
