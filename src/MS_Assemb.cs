using UnityEngine;

public class MS_Assemb : MgrScene
{

    private void Start()
    {
        App.MgrTool.YieldMethod(3f, () =>
        {
            // No unlock check before id 5; otherwise it runs three seconds after start.
            if (App.MgrData.id<5){
                return;
            }

            App.MgrUnlock.CheckUnlock(() =>
           {

           });
        }
        );
    }
}
