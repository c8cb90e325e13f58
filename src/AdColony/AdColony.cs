/*
 * Enumerations of ad settings: the viewer's education level, gender and marital status, screen
 * orientation, zone kind and in-app-purchase engagement style. None sets explicit values, so each
 * counts from 0 with its first member.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace AdColony
{
	public enum AdMetadataEducationLevelType
	{

		Unknown,
		GradeSchool,
		SomeHighSchool,
		HighSchool,
		SomeCollege,
		AssociateDegree,
		BachelorDegree,
		GraduateDegree

	}

	public enum AdMetadataGenderType
	{

		Unknown,
		Male,
		Female

	}

	public enum AdMetadataMaritalStatusType
	{

		Unknown,
		Single,
		Married

	}

	public enum AdOrientationType
	{

		AdColonyOrientationPortrait,
		AdColonyOrientationLandscape,
		AdColonyOrientationAll

	}

	public enum AdZoneType
	{

		AdColonyZoneTypeInterstitial,
		AdColonyZoneTypeBanner,
		AdColonyZoneTypeNative

	}

	public enum AdsIAPEngagementType
	{

		AdColonyIAPEngagementEndCard,
		AdColonyIAPEngagementOverlay

	}
}
