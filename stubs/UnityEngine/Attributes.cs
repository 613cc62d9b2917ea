// Stand-in for UnityEngine's script attributes (Unity is not rebuilt): ContextMenu, ExecuteInEditMode, HideInInspector,
// RequireComponent (AddComponent adds the required component first) and SerializeField (Instantiate copies such
// fields). No TooltipAttribute: PlayMaker's [Tooltip] is used beside `using UnityEngine;`.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
	public sealed class ContextMenu : Attribute
	{
		public ContextMenu(string name) {}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute {}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute {}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;

		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	[AttributeUsage(AttributeTargets.All)]
	public sealed class SerializeField : Attribute {}
}
