/*
 * Gathers shared game constants: a salon mode exit string, tags for currency, lock state and
 * earned stars, and reward and star amounts.
 */
using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public static class GameUtils {
    public const string SALON_MODE_EXIT = "Exit";
    public const string TAG_CURRENCY = "CTXC_Curreny";
    public const string TAG_IS_LOCKED = "_isLocked";
    public const string TAG_EARNED_STARS = "_earnedStars";

	public const int VIDEO_AD_REWARD = 250;
	public const int START_CURRENCY = 2000;
	public const int MAX_STARS_TO_EARN = 3;
}
