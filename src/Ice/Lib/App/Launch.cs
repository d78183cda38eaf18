using System;
using Ice.Lib.Framework;
using Ice.Lib.Searches;
using Ice.Lib;
using Ice.BO;
using System.Windows.Forms;

namespace Ice.Lib.App
{
	/// <summary>
	/// Entry point that wires the transaction to its form.
	/// </summary>
	public class Launch : EpiBaseLaunch
	{
		/// <summary>
		/// The transaction object must be built before the form, because the form's constructor
		/// takes lTrans and would otherwise receive an unset value.
		/// </summary>
		protected override void InitializeLaunch()
		{
			// Create Object of data transaction class
			lTrans = new Erp.UI.App.ContextMenuDataEntry.Transaction(this);

			// Create Object of main window form
			lForm = new Erp.UI.App.ContextMenuDataEntry.ContextMenuDataEntryForm(this.lTrans);

		}

		public Launch()
		{
		}
	}
}
