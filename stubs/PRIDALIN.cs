// Stand-in for the same in-house SDK under its other name, PRIDALIN: its members hand on to AIS's
// (AIS.cs); ScreenX reads the engine's screen, and the promotion config is a plain stand-in.
using UnityEngine;

namespace PRIDALIN
{
	public class PRIDALINAnimationCurve : AIS.AISAnimationCurve { }

	public static class Animation2D
	{
		public enum AnimationMode { Position, LocalPosition, LocalScale, EulerAngles }

		public static void DoAnimate(Transform target, Vector3 to, AnimationMode mode, bool loop, float delay, PRIDALINAnimationCurve curve, float duration)
		{
			AIS.Animation2D.DoAnimate(target, to, (AIS.Animation2D.AnimationMode)mode, loop, delay, curve, duration, Vector3.one);
		}
	}

	public static class ScreenX
	{
		public static float aspectRatio { get { return (float)Screen.width / Screen.height; } }
	}
}

namespace PRIDALIN.Promotion
{
	public class PRIDALINPromotionExtraConfig
	{
		public static readonly PRIDALINPromotionExtraConfig Instance = new PRIDALINPromotionExtraConfig();

		public void SetConfig(AudioClip buttonSound, float volume)
		{
			Debug.Log("promotion stand-in: button sound " + (buttonSound == null ? "off" : buttonSound.name));
		}
	}
}
