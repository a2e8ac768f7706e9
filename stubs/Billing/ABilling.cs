// Stand-in for the phone store's billing service, through which AMarketplace sells the coin packs.
// There is no store here: every purchase is answered unpaid. Only a test's own call to pay() can
// mark a product paid, and nothing in the program calls it.
using System.Collections.Generic;

namespace Obbelia.SystemProgram.Devices
{
	public class ABilling
	{
		public const string unpaid = "Billing stand-in: the purchase was not paid.";

		private readonly HashSet<string> mPaid = new HashSet<string>();

		public string productName(string productID)
		{
			return productID;
		}

		public string productPrice(string productID)
		{
			return "-";
		}

		/// <summary>
		/// Starts a purchase; the answer is the error, null when the product is paid.
		/// </summary>
		public string purchase(string productID)
		{
			return mPaid.Contains(productID) ? null : unpaid;
		}

		public bool isPaid(string productID)
		{
			return mPaid.Contains(productID);
		}

		public bool consume(string productID)
		{
			return mPaid.Remove(productID);
		}

		/// <summary>
		/// For tests only: the product counts as paid until it is consumed.
		/// </summary>
		public void pay(string productID)
		{
			mPaid.Add(productID);
		}
	}
}
