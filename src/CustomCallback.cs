/*
 * Implements the SDK's callback interface with notification methods that all do nothing, so
 * registering it means SDK events are received and ignored.
 */
using System.Collections.Generic;
using UnityEngine;

public class CustomCallback : ISessionMCallback
{

	public void NotifyActivityDismissed(ISessionM sessionM, ActivityType type)
	{
	}

	public void NotifyActivityPresented(ISessionM sessionM, ActivityType type)
	{
	}

	public void NotifySessionError(ISessionM sessionM, int code, string description)
	{
	}

	public void NotifySessionStateChanged(ISessionM sessionM, SessionState state)
	{
	}

	public void NotifyUnclaimedAchievementDataUpdated(ISessionM sessionM, IAchievementData achievementData)
	{
	}

	public void NotifyUserAction(ISessionM sessionM, UserAction userAction, IDictionary<string, object> data)
	{
	}

	public void NotifyUserInfoChanged(ISessionM sessionM, IDictionary<string, object> info)
	{
	}

	/// <summary>
	/// This parameterless overload is private and nothing calls it.
	/// </summary>
	private void NotifySessionError(){
		// GameObject.Find only finds active objects, so the named button must be active when this
		// runs.
		GameObject.Find("RakutenButton").SetActive(false);
	}

}
