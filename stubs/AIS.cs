// Stand-in for the in-house AIS SDK, which is served nowhere. The tween, InputX and the language
// controller and menu do their real work; ads, promotion and billing are plain stand-ins that only log
// their calls, and billing answers unpaid.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace AIS
{
	// The SDK's behaviours live on one object that outlives scene loads.
	static class SDK
	{
		static GameObject holder;

		internal static T Get<T>() where T : Component, new()
		{
			if (holder == null)
			{
				holder = new GameObject("AIS SDK");
				UnityEngine.Object.DontDestroyOnLoad(holder);
			}
			return holder.GetComponent<T>() ?? holder.AddComponent<T>();
		}
	}

	// Values at evenly spaced times from 0 to 1; linear where it has no keys.
	public class AISAnimationCurve
	{
		public float[] keys = new float[0];

		public float Evaluate(float t)
		{
			if (keys.Length < 2)
				return t;
			float at = t * (keys.Length - 1);
			int i = Math.Min((int)at, keys.Length - 2);
			return keys[i] + (keys[i + 1] - keys[i]) * (at - i);
		}
	}

	public class Animation2D : MonoBehaviour
	{
		public enum AnimationMode { Position, LocalPosition, LocalScale, EulerAngles }

		static readonly Dictionary<(Transform, AnimationMode), Coroutine> running = new Dictionary<(Transform, AnimationMode), Coroutine>();

		// Tweens the target from its current value to `to` over `duration` seconds of game time after
		// `delay`; a new tween of the same target and mode replaces the running one.
		public static void DoAnimate(Transform target, Vector3 to, AnimationMode mode, bool loop, float delay, AISAnimationCurve curve, float duration, Vector3 scale)
		{
			Animation2D runner = SDK.Get<Animation2D>();
			if (running.TryGetValue((target, mode), out Coroutine old))
				runner.StopCoroutine(old);
			running[(target, mode)] = runner.StartCoroutine(Tween(target, to, mode, loop, delay, curve, duration, scale));
		}

		static IEnumerator Tween(Transform target, Vector3 to, AnimationMode mode, bool loop, float delay, AISAnimationCurve curve, float duration, Vector3 scale)
		{
			yield return new WaitForSeconds(delay);
			Vector3 from = Get(target, mode), change = to - from;
			change = new Vector3(change.x * scale.x, change.y * scale.y, change.z * scale.z);
			do
			{
				for (float elapsed = 0; elapsed < duration; )
				{
					yield return null;
					if (target == null)
						yield break;
					elapsed += Time.deltaTime;
					Set(target, mode, from + change * curve.Evaluate(Math.Min(elapsed / duration, 1)));
				}
			} while (loop);
		}

		static Vector3 Get(Transform target, AnimationMode mode)
		{
			return mode == AnimationMode.LocalScale ? target.localScale
				: mode == AnimationMode.EulerAngles ? target.localEulerAngles : target.localPosition;
		}

		static void Set(Transform target, AnimationMode mode, Vector3 value)
		{
			if (mode == AnimationMode.LocalScale)
				target.localScale = value;
			else if (mode == AnimationMode.EulerAngles)
				target.localEulerAngles = value;
			else
				target.localPosition = value;
		}
	}

	public static class InputX
	{
		public static int touchCount { get { return Input.touchCount; } }
		public static bool GetMouseButtonUp(int button) { return Input.GetMouseButtonUp(button); }
	}

	public class AISLocalizationController : MonoBehaviour
	{
		public static AISLocalizationController Instance { get { return SDK.Get<AISLocalizationController>(); } }

		// The system language until one is picked in the menu.
		public static SystemLanguage GetSelectedLanguage { get { return Instance.selected ?? Application.systemLanguage; } }

		public event Action languageChanged;
		SystemLanguage? selected;

		internal void Select(SystemLanguage language)
		{
			selected = language;
			languageChanged?.Invoke();
		}
	}

	public class AISMultiLanguageMenu : MonoBehaviour
	{
		public static AISMultiLanguageMenu Instance { get { return SDK.Get<AISMultiLanguageMenu>(); } }

		bool open;

		public void Show()
		{
			open = true;
			Debug.Log("language menu open");
		}

		// The menu's art scale; there is nothing to draw here.
		public void SetScaleFactor(float factor) { }

		// A language picked in the open menu becomes the selected one and closes the menu.
		public void Pick(SystemLanguage language)
		{
			if (!open)
				throw new InvalidOperationException("the language menu is not open");
			open = false;
			Debug.Log("language " + language + " picked");
			AISLocalizationController.Instance.Select(language);
		}
	}

	public static class AISExitPopupInteraction
	{
		public static void HomeViewStarted() { Debug.Log("exit popup stand-in: home view started"); }
		public static void HomeViewEnded() { Debug.Log("exit popup stand-in: home view ended"); }
	}

	public class MoreButtonManager
	{
		public static readonly MoreButtonManager instance = new MoreButtonManager();
		public void SetMoreButton(Renderer button) { Debug.Log("promotion stand-in: more button " + button.name); }
	}

	public class AISInterstitialAd
	{
		public static readonly AISInterstitialAd Instance = new AISInterstitialAd();
		public void ShowAISInterstitial() { Debug.Log("ad stand-in: interstitial shown"); }
	}

	// Billing stand-in: nothing is ever paid. Only a test's own call of onProductPurchasedSuccessfully
	// makes a purchase succeed.
	public class AISInAppManager
	{
		public static readonly AISInAppManager Instance = new AISInAppManager();
		public Action<string> onProductPurchasedSuccessfully;

		public void Init(string publicKey) { Debug.Log("billing stand-in: store opened"); }
		public bool IsBought(string productId) { return false; }
		public void PurchaseProduct(string productId, int quantity) { Debug.Log("billing stand-in: " + productId + " not paid"); }
	}
}

namespace AIS.Ads
{
	public class AISAdmanager
	{
		public static readonly AISAdmanager Instance = new AISAdmanager();
		public void ShowAds(bool show) { Debug.Log("ad stand-in: ads " + (show ? "on" : "off")); }
		public void SetAdIsRemoved() { Debug.Log("ad stand-in: ads removed"); }
	}
}

namespace AIS.Promotion
{
	public class AISPromotion
	{
		public static readonly AISPromotion Instance = new AISPromotion();
		public void AtGameStart() { Debug.Log("promotion stand-in: start promotion shown"); }
	}
}
