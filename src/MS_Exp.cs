/*
 * Unless _IsFree is set, waits three seconds and runs the unlock check. The callback passed to
 * CheckUnlock sets the car to normal movement, and a false return puts the car in LoseControl.
 */
using UnityEngine;

public class MS_Exp : MgrScene {

    public bool _IsFree=false;

    void Start()
    {
        if (_IsFree)
        {
            return;
        }
        App.MgrTool.YieldMethod(3f,()=> {
            bool Islock = App.MgrUnlock.CheckUnlock(() =>
            {
                CardFigerMove._instance.NOwCarMoveState = CarMoveState.NormalMove;
            });

            if (!Islock)
            {
                CardFigerMove._instance.NOwCarMoveState = CarMoveState.LoseControl;
            }
        }
        );
    }
}
