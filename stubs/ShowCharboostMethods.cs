// Stand-in for the Chartboost ad service: an interstitial only prints its location.
using System;
using UnityEngine;

public class ShowCharboostMethods : MonoBehaviour
{
	public static ShowCharboostMethods instance;

	void Awake()
	{
		instance = this;
	}

	public void showCharboostInterstitial(string location)
	{
		Console.WriteLine("Interstitial: " + location);
	}
}
