// Stand-ins for the phone's ad, analytics, notification and share plugins: each prints what it is
// asked (one line, with a short prefix) and does no more than the game needs back.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// Stand-in for the Adfurikun ad SDK's banner/interstitial component.
public class AdfurikunUtility : MonoBehaviour {
	public void addCustomCenter(string appId, bool isTest) => Console.WriteLine($"[ad] addCustomCenter {appId} {isTest}");
	public void showCustomSizeAd(int index) => Console.WriteLine($"[ad] showCustomSizeAd {index}");
	public void hideCustomSizeAd(int index) => Console.WriteLine($"[ad] hideCustomSizeAd {index}");
	public void showIntersAd(GameObject caller, int index) => Console.WriteLine($"[ad] showIntersAd {index}");
}

// Stand-in for the Adfurikun reward-video component: a video is always ready and plays at once,
// reporting its start, finish and close to the source object.
public class AdfurikunMovieRewardUtility : MonoBehaviour {
	public enum ADF_MovieStatus { PLAY_START, PLAY_FINISH, PLAY_STOP, PLAY_ERROR, PREPARE_ERROR }
	GameObject src;
	public void setMovieRewardSrcObject(GameObject obj) => src = obj;
	public bool isPreparedMovieReward() => true;
	public void playMovieReward() {
		Console.WriteLine("[ad] playMovieReward");
		foreach (var s in new[] { ADF_MovieStatus.PLAY_START, ADF_MovieStatus.PLAY_FINISH, ADF_MovieStatus.PLAY_STOP })
			if (src) src.SendMessage("MovieRewardCallback", new ArrayList { (int)s, "", "" });
	}
}

// Stand-in for the Google Analytics plugin: builds a hit and prints it when sent.
public enum GoogleAnalyticsHitType { EVENT }

public class GoogleAnalytics {
	public static GoogleAnalytics Client { get; } = new GoogleAnalytics();
	string hit = "";
	public void CreateHit(GoogleAnalyticsHitType type) => hit = type.ToString();
	public void SetEventCategory(string category) => hit += " category=" + category;
	public void SetEventAction(string action) => hit += " action=" + action;
	public void SetEventLabel(string label) => hit += " label=" + label;
	public void Send() { Console.WriteLine("[ga] " + hit); hit = ""; }
	public void SendScreenHit(string screen) => Console.WriteLine("[ga] screen " + screen);
}

// Stand-in for the Stan's Assets singleton base: one instance per type.
public abstract class SA_Singleton<T> where T : new() {
	public static T Instance { get; } = new T();
}

// Stand-in for Ultimate Mobile's local notifications: keeps the scheduled ones.
public class UM_NotificationController : SA_Singleton<UM_NotificationController> {
	public readonly List<(string title, string text, int seconds)> notifications = new List<(string, string, int)>();
	public void ScheduleLocalNotification(string title, string text, int seconds) {
		notifications.Add((title, text, seconds));
		Console.WriteLine($"[notify] in {seconds}s: {title} / {text.Replace("\n", " ")}");
	}
	public void CancelAllLocalNotifications() {
		notifications.Clear();
		Console.WriteLine("[notify] cancel all");
	}
}

// Stand-in for the SocialConnector plugin (the phone's share sheet).
public static class SocialConnector {
	public enum ServiceType { Twitter }
	public static void PostMessage(ServiceType type, string text, string url, string imagePath) =>
		Console.WriteLine($"[share] {type} {text} {url} {imagePath}");
}
