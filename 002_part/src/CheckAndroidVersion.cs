using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategoryAttribute(ActionCategory.Network)]
[TooltipAttribute("Check Major Version Less than 4 or Grater")]
public class CheckAndroidVersion : FsmStateAction
{
    public FsmEvent lessThanFourEvent;
    public FsmEvent graterThanAndEqualToFourEvent;

    public override void Reset()
    {
        lessThanFourEvent = null;
        graterThanAndEqualToFourEvent = null;
    }

    public override void OnEnter()
    {
        doCheck();
        Finish();
    }

    void doCheck()
    {
        // Any OS that is not Android takes lessThanFourEvent.
        string osVersion = SystemInfo.operatingSystem.ToLower();
        if (osVersion.Contains("android") == false)
        {
            Fsm.Event(lessThanFourEvent);
            return;
        }

        // find first digit
        int majorVersion = 0;
        // The first run of digits is read, e.g. "android os 4.4.2" gives 4 and "android os 10" gives 10.
        // With no digit, the value stays 0 and takes lessThanFourEvent.
        foreach (char t in osVersion)
        {
            if (t >= '0' && t <= '9')
            {
                majorVersion = majorVersion * 10 + int.Parse("" + t);
            }
            else if (majorVersion > 0)
            {
                break;
            }
        }

        if (majorVersion >= 4)
        {
            Fsm.Event(graterThanAndEqualToFourEvent);
        }
        else
        {
            Fsm.Event(lessThanFourEvent);
        }
    }
}
