/*
 * Ad networks as enum values, from Admob = 0 to Heyzap = 5.
 */
using UnityEngine;
using System;

[Serializable]
public enum SuportedAdvertisers
{
    Admob,
    Vungle,
    AdColony,
    Chartboost,
    UnityAds,
    Heyzap
}
