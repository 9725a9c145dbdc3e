// Stand-in for the Chartboost ad service, which is not rebuilt: it shows no ad and writes the request
// to the log.
namespace ChartboostSDK {

	public class CBLocation {

		public static readonly CBLocation Default = new CBLocation ("Default");

		readonly string name;

		CBLocation (string name) {
			this.name = name;
		}

		public override string ToString () {
			return name;
		}
	}

	public static class Chartboost {

		public static void showInterstitial (CBLocation location) {
			UnityEngine.Debug.Log ("Ad stand-in: interstitial requested at " + location + ", none shown");
		}
	}
}
