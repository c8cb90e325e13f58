/*
 * Enums for click errors, level kinds and status-bar handling; CBLevelType counts from 1, ending
 * at OTHER_NONSEQUENTIAL = 5.
 */
using UnityEngine;

namespace ChartboostSDK
{
	public enum CBClickError
	{

		UriInvalid,
		UriUnrecognized,
		AgeGateFailure,
		Internal

	}

	public enum CBLevelType
	{

		HIGHEST_LEVEL_REACHED = 1,
		CURRENT_AREA,
		CHARACTER_LEVEL,
		OTHER_SEQUENTIAL,
		OTHER_NONSEQUENTIAL

	}

	public enum CBStatusBarBehavior
	{

		Ignore,
		RespectButtons,
		Respect

	}
}
