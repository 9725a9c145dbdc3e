// Stand-in for the Chartboost ad service, which is not rebuilt: it shows no ad, logs the request and
// counts it.
namespace ChartboostSDK {

	public enum CBLocation { Default }

	public static class Chartboost {

		public static int requests;

		public static void showInterstitial (CBLocation location) {
			requests++;
			UnityEngine.Debug.Log ("Ad stand-in: interstitial requested at " + location + ", none shown");
		}
	}
}
