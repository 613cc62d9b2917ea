/*
 * Compares the saved input method from G.LoadInputMethod with the TestMethod set in the editor and
 * sends YesEvent on a match, NoEvent otherwise.
 */
using HutongGames.PlayMaker;

[ActionCategoryAttribute(ActionCategory.Network)]
[Tooltip("Check Input Method. ")]
public class CheckInputMethod : FsmStateAction
{
    public inputMethods TestMethod;
    public FsmEvent YesEvent;
    public FsmEvent NoEvent;
    

    public override void Reset()
    {
        // With the reset value None, YesEvent fires only when the stored method is also None.
        TestMethod = inputMethods.None;
        YesEvent = null;
        NoEvent = null;
    }

    public override void OnEnter()
    {
        inputMethods ipmethod = G.LoadInputMethod();

        if (ipmethod == TestMethod)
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
