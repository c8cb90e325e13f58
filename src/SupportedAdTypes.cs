/*
 * Ad formats: Banner is 0, Interstitial 1 and Rewarded 2.
 */
using UnityEngine;

public enum SupportedAdTypes
{
	Banner,
	Interstitial,
	Rewarded
}
