using UnityEngine;

public class MS_Assemb : MgrScene
{

    private void Start()
    {
        // The car being assembled: ShowSplicePoint finds it as <CarName>1(Clone), Racer1(Clone) with no name saved.
        string carName = PlayerPrefs.GetString("CarName") == string.Empty ? "Racer" : PlayerPrefs.GetString("CarName");
        App.MgrPrefab.Create(carName + "1", Vector3.zero, null);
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
