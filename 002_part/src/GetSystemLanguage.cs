/*
 * Writes the enum name of the device's system language, such as "English" or "Japanese", into
 * language.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[ActionCategoryAttribute(ActionCategory.Application)]
[Tooltip("Get System Language")]
public class GetSystemLanguage : FsmStateAction
{
    public FsmString language;

    public override void OnEnter()
    {
        language.Value = Application.systemLanguage.ToString();
        Finish();
    }
	
}
