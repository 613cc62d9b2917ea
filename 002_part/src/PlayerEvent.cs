/*
 * Static hooks that other code can assign handlers to. Each Invoke method calls its hook only when
 * a handler is set, so raising an event nobody listens to does nothing.
 */
using UnityEngine;
using System;

public class PlayerEvent : MonoBehaviour 
{
	public static System.Action			Evt_StartDash;
	public static System.Action			Evt_EndDash;
	public static System.Func<bool>		Evt_Blink;
	public static System.Action			Evt_PlayInit;


	void Awake () 
	{
	}

	public static void Invoke_StartDash()
	{
		if (Evt_StartDash != null) Evt_StartDash();
	}
	public static void Invoke_EndDash()
	{
		if (Evt_EndDash != null) Evt_EndDash();
	}
	public static bool Invoke_Blink()
	{
		// With no handler set, Blink returns true.
		if (Evt_Blink != null) return Evt_Blink();
		return true;
	}
	public static void Invoke_PlayInit()
	{
		if (Evt_PlayInit != null) Evt_PlayInit();
	}
}
