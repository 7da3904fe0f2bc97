/*
 * Converts between a DateTime and whole seconds since the Unix epoch.
 */
using UnityEngine;
using System;

public static class TimeUtil
{

	static System.DateTime UnixEpoch
		= new System.DateTime(1970, 1, 1, 0, 0, 0, 0); //DateTime.Kindは、Local/Utc/Unspecifiedが存在する。

	// Epoch(時間の起源)である1970年1月1日からの経過秒を求める
	public static long GetUnixTime(System.DateTime dateTime)
	{
		// DateTime subtraction ignores Kind, so a local time is measured from local midnight of
		// the epoch. The cast truncates fractions: one minute and 0.9 s after the epoch gives 60.
		TimeSpan timeSpan = dateTime - UnixEpoch; // DatwTimeの減算はTimeSpanを返す
		return (long)timeSpan.TotalSeconds;
	}

	//経過時間がわかるとDateTimeに変換する
	public static DateTime GetDateTime(long unixTime)
	{
		// The result has Kind Unspecified, like UnixEpoch.
		return UnixEpoch.AddSeconds(unixTime);
	}
}
