// Stand-in for PlayMaker's action attributes (HutongGames.PlayMaker): the editor's category and tooltip.
using System;

namespace HutongGames.PlayMaker
{
	public enum ActionCategory { Application, Events, Logic, Network }

	[AttributeUsage(AttributeTargets.Class)]
	public class ActionCategoryAttribute : Attribute
	{
		public ActionCategoryAttribute(ActionCategory category) {}
	}

	[AttributeUsage(AttributeTargets.All)]
	public class TooltipAttribute : Attribute
	{
		public TooltipAttribute(string text) {}
	}
}
