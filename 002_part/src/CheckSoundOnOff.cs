/*
 * Tests the saved audio setting against the ON or OFF choice in testValue and sends YesEvent when
 * they agree, NoEvent otherwise.
 */
using HutongGames.PlayMaker;

[ActionCategoryAttribute(ActionCategory.Network)]
[Tooltip("Check Sound On or Off ")]
public class CheckSoundOnOff : FsmStateAction
{
    public enum OnOff { ON, OFF};

    public OnOff testValue;
    public FsmEvent YesEvent;
    public FsmEvent NoEvent;
    
    public override void Reset()
    {
        testValue = OnOff.OFF;
        YesEvent = null;
        NoEvent = null;
    }

    public override void OnEnter()
    {
        bool value = G.LoadAudioOnOff();
        int testInt;

        if (testValue == OnOff.ON)
        {
            testInt = 1;
        }
        else
        {
            testInt = 0;
        }

        // Both sides are mapped to 1 or 0: audio on with testValue OFF gives 1 against 0, so
        // NoEvent fires.
        if ((value?1:0) == testInt)
        {
            Fsm.Event(YesEvent);
        }
        else
        {
            Fsm.Event(NoEvent);
        }
        Finish();
    }
}
