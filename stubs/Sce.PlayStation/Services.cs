// Stand-in for the PlayStation Mobile SDK's store dialog (Sce.PlayStation.Core.Services). No store
// can be reached here, so it answers unpaid: product information completes with one product whose
// ticket is not valid, and a purchase finishes with Result Error. Only a test's own call, through
// the internal fields below, makes it answer otherwise.
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Sce.PlayStation.Core.Environment;

[assembly: InternalsVisibleTo("OUTER_RIM.Tests")]

namespace Sce.PlayStation.Core.Services
{
	public class InAppPurchaseProduct
	{
		public string Label { get; internal set; }
		public bool IsTicketValid { get; internal set; }
	}

	public class InAppPurchaseDialog
	{
		internal static bool ticketValid = false;
		internal static bool purchaseSucceeds = false;

		public CommonDialogResult Result { get; private set; }
		public CommonDialogState State { get; private set; }
		public bool IsProductInfoComplete { get; private set; }
		public bool IsTicketInfoComplete { get; private set; }
		public List<InAppPurchaseProduct> ProductList { get; } = new List<InAppPurchaseProduct>();

		public void GetProductInfo(string[] labels)
		{
			ProductList.Clear();
			ProductList.Add(new InAppPurchaseProduct { Label = "full_game" });
			Result = CommonDialogResult.OK;
			IsProductInfoComplete = true;
		}

		public void GetTicketInfo()
		{
			foreach (InAppPurchaseProduct product in ProductList)
				product.IsTicketValid = ticketValid;
			Result = CommonDialogResult.OK;
			IsTicketInfoComplete = true;
		}

		public void Purchase(string label)
		{
			Result = purchaseSucceeds ? CommonDialogResult.OK : CommonDialogResult.Error;
			State = CommonDialogState.Finished;
		}
	}
}
