/*
 * Builds the context-menu entry window: a top panel of jobs and a grid that fills the rest, bound
 * to the transaction's ContextMenu view once the form loads. Each plain button calls one method of
 * the Transaction it was given, passing the text that the box before it holds at click time. The
 * Search button carries a binding name instead of a handler.
 */
namespace Erp.UI.App.ContextMenuDataEntry
{
    using System;
    using System.Windows.Forms;
    using Ice.Lib.Framework;

    /// <summary>
    /// The screen's window: a grid on the ContextMenu view, and a button for each job of the
    /// transaction, with the box that a job takes beside it.
    /// </summary>
    public class ContextMenuDataEntryForm : EpiBaseForm
    {
        readonly Transaction trans;
        internal readonly DataGridView grid = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false };
        internal readonly EpiButton btnSearch = new EpiButton { Text = "Search", EpiBinding = "ContextMenu.Search", AutoSize = true };
        internal readonly Button btnCreateDS = new Button { Text = "Create DS", AutoSize = true };
        internal readonly TextBox txtContextTypeCode = new TextBox();
        internal readonly Button btnUpdateDB = new Button { Text = "Update DB", AutoSize = true };
        internal readonly TextBox txtFileName = new TextBox { Width = 250 };
        internal readonly Button btnCreateXML = new Button { Text = "Create XML", AutoSize = true };
        internal readonly TextBox txtLikeID = new TextBox();
        internal readonly Button btnCompareXML = new Button { Text = "Compare XML", AutoSize = true };
        internal readonly Button btnLoadCustomData = new Button { Text = "Load Custom Data", AutoSize = true };

        public ContextMenuDataEntryForm(EpiTransaction lTrans) : base(lTrans)
        {
            // Any EpiTransaction that is not a Transaction makes this cast throw, so the form
            // cannot be built around it.
            trans = (Transaction)lTrans;
            Text = "Context Menu Data Entry";
            Width = 900;
            Height = 500;
            // Each handler reads its box's Text when clicked, not here, so whatever is typed later
            // is what the method receives.
            btnCreateDS.Click += delegate { trans.CreateContextMenuDS(); };
            btnUpdateDB.Click += delegate { trans.UpdateDB(null, txtContextTypeCode.Text); };
            btnCreateXML.Click += delegate { trans.CreateXMLFile(txtFileName.Text); };
            btnCompareXML.Click += delegate { trans.CreateCompareXML(txtLikeID.Text); };
            btnLoadCustomData.Click += delegate { trans.LoadCustomData(); };

            FlowLayoutPanel jobs = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            // Each caption comes before its box and then the button that reads it, since the panel
            // flows left to right.
            jobs.Controls.AddRange(new Control[] { btnSearch, btnCreateDS,
                Caption("Context Type Code"), txtContextTypeCode, btnUpdateDB,
                Caption("File Name"), txtFileName, btnCreateXML,
                Caption("Like ID"), txtLikeID, btnCompareXML, btnLoadCustomData });
            Controls.Add(jobs);
            Controls.Add(grid);
            // Docking runs from the back of the z-order forward, so the grid, brought frontmost,
            // fills only what the top panel and the base form's docked controls leave.
            jobs.BringToFront();
            grid.BringToFront();
        }

        static Label Caption(string text)
        {
            // In a flow row, a left anchor without top centers the label vertically beside the
            // taller boxes and buttons.
            return new Label { Text = text, AutoSize = true, Anchor = AnchorStyles.Left };
        }

        /// <summary>The view is registered by TransactionLoad, which the host runs after this form is built.</summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            grid.DataSource = trans.EpiDataViews["ContextMenu"].dataView;
        }
    }
}
