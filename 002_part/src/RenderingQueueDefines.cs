/*
 * Exposes an integer value per RenderingQueue member through a scene instance reachable as the
 * static V, which Awake assigns. Callers must not use V before that component has awakened.
 */
using UnityEngine;

public class RenderingQueueDefines : MonoBehaviour
{
	
	public static RenderingQueueDefines V;
	/// <summary>
	/// As public fields of a MonoBehaviour, these initializers are only defaults; values serialized
	/// on the scene object override them.
	/// </summary>
	public int DefaultValue = 4000;
	public int Icons = 4000;
	public int PauseButtons = 4002;
	public int PauseFillter = 4001;
	public int FadeCartain = 4100;
	public int ControlArea = 3999;
	public int ControlButtons = 4001;
	public int ItemWindow = 4000;
	public int ItemPanel = 4001;
	public int Warning = 4000;
	public int HitEffect_front = 4001;
	public int HitEffect_back = 4000;
	public int ResultStamp = 4003;
	public int ResultAdMob = 4010;
	public int ContinueGUI = 4010;

	/// <summary>
	/// If several instances awaken, V holds the last one.
	/// </summary>
	private void Awake(){
		V = this;
	}
	
	public int Get(RenderingQueue def){
		switch (def) {
		case RenderingQueue.PauseButtons:
			return PauseButtons;
		case RenderingQueue.PauseFillter:
			return PauseFillter;
		case RenderingQueue.FadeCartain:
			return FadeCartain;
		case RenderingQueue.ControlButtons:
			return ControlButtons;
		case RenderingQueue.ControlArea:
			return ControlArea;
		case RenderingQueue.Icons:
			return Icons;
		case RenderingQueue.ItemWindow:
			return ItemWindow;
		case RenderingQueue.ItemPanel:
			return ItemPanel;
		case RenderingQueue.Warning:
			return Warning;
		case RenderingQueue.HitEffect_front:
			return HitEffect_front;
		case RenderingQueue.HitEffect_back:
			return HitEffect_back;
		case RenderingQueue.ResultStamp:
			return ResultStamp;
		case RenderingQueue.ResultAdMob:
			return ResultAdMob;
		case RenderingQueue.ContinueGUI:
			return ContinueGUI;
		// Any member without a case here gets DefaultValue.
		default:
			return DefaultValue;
		}
	}
}
