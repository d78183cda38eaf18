// Stand-in for the host ERP client framework, which is a whole host program and is not rebuilt:
// the launch base, the transaction and its data view, the base form with the standard toolbar,
// the bound button and the search options, with only the members that the screen calls.
namespace Ice.Lib.Framework
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Windows.Forms;
    using Ice.Lib.Searches;

    public abstract class EpiBaseLaunch
    {
        protected EpiTransaction lTrans;
        protected EpiBaseForm lForm;

        protected virtual void InitializeLaunch()
        {
        }

        /// <summary>
        /// The host's start: builds the transaction and the form, loads the transaction, and
        /// disposes it when the form closes. The host then shows the form it returns.
        /// </summary>
        public EpiBaseForm Startup()
        {
            InitializeLaunch();
            lTrans.TransactionLoad();
            lForm.FormClosed += delegate { lTrans.Dispose(true); };
            return lForm;
        }
    }

    public class EpiDataView
    {
        public DataView dataView;
    }

    public abstract class EpiTransaction
    {
        /// <summary>The field that identifies a record of the view, as GetByID takes it.</summary>
        protected const string KeyField = "LikeID";
        internal readonly Dictionary<string, EpiDataView> EpiDataViews = new Dictionary<string, EpiDataView>();
        internal DataTable SearchResult;

        protected EpiTransaction(object sender)
        {
        }

        public void Add(string name, EpiDataView view)
        {
            EpiDataViews[name] = view;
        }

        public virtual void TransactionLoad()
        {
        }

        protected virtual void OnButtonClick(string EpiBinding)
        {
        }

        protected virtual void GetNew()
        {
        }

        protected virtual void Update()
        {
        }

        protected virtual void InvokeSearch(SearchOptions o)
        {
        }

        protected virtual void GetByID(string id)
        {
        }

        protected virtual void Delete(DataRow dr)
        {
        }

        protected virtual void ClearDataSets()
        {
            foreach (EpiDataView view in EpiDataViews.Values)
                view.dataView.Table.Clear();
        }

        public virtual void Dispose(bool disposing)
        {
            EpiDataViews.Clear();
        }

        /// <summary>
        /// The automatic list is not shown: every row that the search finds is taken.
        /// </summary>
        protected void OnInvokeSearch(SearchOptions o)
        {
            InvokeSearch(o);
        }

        internal void ButtonClick(string binding)
        {
            OnButtonClick(binding);
        }

        internal void ToolClick(string tool, DataRow current)
        {
            if (tool == "New")
                GetNew();
            else if (tool == "Save")
                Update();
            else if (tool == "Clear")
                ClearDataSets();
            else if (current == null)
                return;
            else if (tool == "Delete")
                Delete(current);
            else if (tool == "Refresh")
                GetByID((string)current[KeyField]);
        }
    }

    public class EpiSingleViewTransaction : EpiTransaction
    {
        protected EpiDataView view = new EpiDataView();

        public EpiSingleViewTransaction(object sender) : base(sender)
        {
        }

        protected void DisableKeyField()
        {
            view.dataView.Table.Columns[KeyField].ReadOnly = true;
        }
    }

    /// <summary>
    /// The base form of a screen: the standard toolbar, whose tools go to the transaction with
    /// the current row of its view.
    /// </summary>
    public class EpiBaseForm : Form
    {
        internal readonly EpiTransaction transaction;
        internal readonly ToolStrip toolbar = new ToolStrip();

        public EpiBaseForm(EpiTransaction trans)
        {
            transaction = trans;
            foreach (string tool in new[] { "New", "Save", "Delete", "Refresh", "Clear" })
                toolbar.Items.Add(tool, null, delegate { trans.ToolClick(tool, CurrentRow()); }).Name = tool;
            Controls.Add(toolbar);
        }

        DataRow CurrentRow()
        {
            BindingManagerBase position = BindingContext[transaction.EpiDataViews.Values.First().dataView];
            return position.Position < 0 ? null : ((DataRowView)position.Current).Row;
        }
    }

    /// <summary>A button bound to a name, which it hands to the transaction when clicked.</summary>
    public class EpiButton : Button
    {
        public string EpiBinding { get; set; }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            ((EpiBaseForm)FindForm()).transaction.ButtonClick(EpiBinding);
        }
    }
}

namespace Ice.Lib.Searches
{
    using System.Collections;

    public enum SearchMode
    {
        AutomaticList
    }

    public enum DataSetMode
    {
        MultiDataSetRow
    }

    /// <summary>What a search asks for: a where clause for each table by name, none meaning all rows.</summary>
    public class SearchOptions
    {
        public Hashtable WhereClauses = new Hashtable();
        public DataSetMode DataSetMode;

        public SearchOptions(SearchMode mode)
        {
        }

        public static SearchOptions CreateRuntimeSearch(Hashtable whereClauses, DataSetMode mode)
        {
            return new SearchOptions(SearchMode.AutomaticList) { WhereClauses = whereClauses, DataSetMode = mode };
        }
    }
}
