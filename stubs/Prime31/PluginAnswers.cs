// Stand-in for the Prime31 plugins' answer path (namespace P31RestKit, which the scripts import; an empty namespace
// is not seen by another assembly, so it holds this type): the phone side answers a call on a later frame through a
// manager object, as the Java side answers through UnitySendMessage.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace P31RestKit
{
	internal class PluginAnswers : MonoBehaviour
	{
		static PluginAnswers s_instance;
		Queue<Action> m_answers = new Queue<Action>();

		public static void Later(Action answer)
		{
			if (s_instance == null)
			{
				GameObject go = new GameObject("PluginAnswers");
				UnityEngine.Object.DontDestroyOnLoad(go);
				s_instance = go.AddComponent<PluginAnswers>();
			}
			s_instance.m_answers.Enqueue(answer);
		}

		// A test that raises an answer itself stands for the phone: the phone's own pending answers are withdrawn.
		public static void Withdraw()
		{
			if (s_instance != null) s_instance.m_answers.Clear();
		}

		void Update()
		{
			while (m_answers.Count > 0) m_answers.Dequeue()();
		}
	}
}
