// Stand-in for AppCCloud, the ad and billing service, which is not rebuilt. Nothing is bought
// here: every item counts 0 (unpaid) unless a test sets another count, and the purchase view
// only notes that it was opened, for the host's screen.
using System.Collections.Generic;

public class AppCCloud {
	public enum API { All }

	public class Store {
		private static Dictionary<string, int> itemCounts = new Dictionary<string, int> ();
		public static bool viewOpened;

		// For tests only.
		public static void SetItemCount (string item, int count) {
			itemCounts[item] = count;
		}

		public int GetItemCount (string item) {
			int count;
			itemCounts.TryGetValue (item, out count);
			return count;
		}

		public void OpenPurchaseView () {
			viewOpened = true;
		}
	}

	public Store Purchase = new Store ();

	public AppCCloud On (API api) {
		return this;
	}

	public AppCCloud SetMK_iOS (string mediaKey) {
		return this;
	}

	public AppCCloud Start () {
		return this;
	}
}
