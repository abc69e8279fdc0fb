// Stand-in for the AdmobVNTIS ad plugin: only the members that src/ calls. No ad is fetched or
// shown; each call prints what it was asked.
using System;
using System.Linq;
using UnityEngine;

public class AdmobVNTIS : MonoBehaviour
{
	public enum Rules { ALIGN_PARENT_BOTTOM, ALIGN_PARENT_LEFT, CENTER_VERTICAL }

	public void showBanner() => Console.WriteLine("banner shown");
	public void hideBanner() => Console.WriteLine("banner hidden");
	public void setMargins(float x, float y) => Console.WriteLine($"banner margins {x} {y}");
	public void setRules(Rules[] rules, int count) => Console.WriteLine("banner rules " + string.Join(" ", rules.Take(count)));
}

public class AdmobVNTIS_Interstitial : MonoBehaviour
{
	public void showInterstitialImmediately() => Console.WriteLine("interstitial shown");
}
