// Stand-in for PlayMaker's FSM variables (HutongGames.PlayMaker): boxes holding a Value, with the conversions the
// actions use, and a variable set that makes a variable on first use.
using System.Collections.Generic;
using UnityEngine;

namespace HutongGames.PlayMaker
{
	public class FsmBool { public bool Value; }

	public class FsmFloat { public float Value; }

	public class FsmInt
	{
		public int Value;
		public static implicit operator FsmInt(int value) { return new FsmInt { Value = value }; }
	}

	public class FsmString
	{
		public string Value;
		public static implicit operator FsmString(string value) { return new FsmString { Value = value }; }
	}

	public class FsmGameObject
	{
		public GameObject Value;
		public static implicit operator FsmGameObject(GameObject value) { return new FsmGameObject { Value = value }; }
	}

	public class FsmVariables
	{
		Dictionary<string, FsmBool> m_bools = new Dictionary<string, FsmBool>();

		public FsmBool GetFsmBool(string name)
		{
			FsmBool v;
			if (!m_bools.TryGetValue(name, out v))
			{
				v = new FsmBool();
				m_bools[name] = v;
			}
			return v;
		}
	}
}
