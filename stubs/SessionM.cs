// Stand-in for the SessionM rewards SDK: an achievement count set from outside and a portal that
// only prints.
using System.Collections.Generic;
using UnityEngine;

public enum ServiceRegion { Global, Japan }

public enum ActivityType { Achievement, Portal }

public enum SessionState { Stopped, Started }

public enum UserAction { AchievementViewed, AchievementClaimed }

public interface IAchievementData {
}

public interface ISessionM {
	int GetUnclaimedAchievementCount ();
	void ShowPortal ();
}

public interface ISessionMCallback {
	void NotifyActivityDismissed (ISessionM sessionM, ActivityType type);
	void NotifyActivityPresented (ISessionM sessionM, ActivityType type);
	void NotifySessionError (ISessionM sessionM, int code, string description);
	void NotifySessionStateChanged (ISessionM sessionM, SessionState state);
	void NotifyUnclaimedAchievementDataUpdated (ISessionM sessionM, IAchievementData achievementData);
	void NotifyUserAction (ISessionM sessionM, UserAction userAction, IDictionary<string, object> data);
	void NotifyUserInfoChanged (ISessionM sessionM, IDictionary<string, object> info);
}

public class SessionM : MonoBehaviour, ISessionM {
	// Tests set this to give the portal button a badge.
	public static int unclaimedAchievementCount = 0;

	private static SessionM instance;
	private static ServiceRegion region;
	private ISessionMCallback callback;

	void Awake () {
		instance = this;
	}

	public static SessionM GetInstance () {
		return instance;
	}

	public static void SetServiceRegion (ServiceRegion r) {
		region = r;
	}

	public int GetUnclaimedAchievementCount () {
		return unclaimedAchievementCount;
	}

	public void ShowPortal () {
		Debug.Log ("SessionM: portal opened (region " + region + ")");
	}

	// Kept only; the stand-in raises no notifications.
	public void SetCallback (ISessionMCallback c) {
		callback = c;
	}
}
