using System.Collections.Generic;

namespace Obbelia.SystemProgram.Devices
{
	/// <summary>
	/// In-app purchases through the store's billing service: the products' names and prices, the
	/// purchase of one, its completion and the last error per product.
	/// </summary>
	public class AMarketplace
	{
		public readonly ABilling billing;

		private readonly List<string> mProducts = new List<string>();
		private readonly Dictionary<string, string> mErrors = new Dictionary<string, string>();

		public AMarketplace(ABilling billing)
		{
			this.billing = billing;
		}

		public void initProducts(List<string> productIDs)
		{
			foreach (string id in productIDs)
			{
				if (!mProducts.Contains(id)) mProducts.Add(id);
			}
		}

		public bool isEnabled()
		{
			return billing != null;
		}

		/// <summary>
		/// Null until the product is known.
		/// </summary>
		public string getName(string productID)
		{
			return mProducts.Contains(productID) ? billing.productName(productID) : null;
		}

		public string getFormattedPrice(string productID)
		{
			return mProducts.Contains(productID) ? billing.productPrice(productID) : null;
		}

		/// <summary>
		/// Sends the purchase; false when it cannot be asked for. Its outcome comes later through
		/// isProductBuy or isLastError.
		/// </summary>
		public bool productBuy(string productID)
		{
			if (!isEnabled() || !mProducts.Contains(productID)) return false;
			mErrors.Remove(productID);
			string error = billing.purchase(productID);
			if (error != null) mErrors[productID] = error;
			return true;
		}

		/// <summary>
		/// The product is paid and waits for productCompleted.
		/// </summary>
		public bool isProductBuy(string productID)
		{
			return billing.isPaid(productID);
		}

		public bool productCompleted(string productID)
		{
			return billing.consume(productID);
		}

		public bool isLastError(string productID)
		{
			return mErrors.ContainsKey(productID);
		}

		public string getLastError(string productID)
		{
			string error;
			return mErrors.TryGetValue(productID, out error) ? error : string.Empty;
		}
	}
}
