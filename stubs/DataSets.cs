// Stand-in for the ERP application server's business-object datasets: typed datasets written by
// hand, with the tables and the typed row properties that the screen uses and no generated code.
namespace Ice.BO
{
    using System;
    using System.Data;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// A typed table whose columns are named in one string. MenuOrder and SeqNum are integers,
    /// the launch flags are booleans, the rest are strings.
    /// </summary>
    public class BOTable<TRow> : TypedTableBase<TRow> where TRow : DataRow
    {
        public BOTable(string name, string columns)
        {
            TableName = name;
            foreach (string column in columns.Split(' '))
                Columns.Add(column, column == "MenuOrder" || column == "SeqNum" ? typeof(int)
                    : column == "LaunchModal" || column == "EpiReadOnly" || column == "SuppressPublisher" ? typeof(bool)
                    : typeof(string));
        }

        protected override Type GetRowType()
        {
            return typeof(TRow);
        }

        protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
        {
            return (DataRow)Activator.CreateInstance(typeof(TRow), builder);
        }

        protected TRow NewTypedRow()
        {
            return (TRow)NewRow();
        }
    }

    /// <summary>A typed row whose properties read and write the column of their own name.</summary>
    public class BORow : DataRow
    {
        public BORow(DataRowBuilder builder) : base(builder)
        {
        }

        protected string Text([CallerMemberName] string column = null)
        {
            return this[column] as string;
        }

        protected int Number([CallerMemberName] string column = null)
        {
            return (int)this[column];
        }

        protected bool Flag([CallerMemberName] string column = null)
        {
            return (bool)this[column];
        }

        protected void Set(object value, [CallerMemberName] string column = null)
        {
            this[column] = value ?? DBNull.Value;
        }
    }

    public class LikeRow : BORow
    {
        public LikeRow(DataRowBuilder builder) : base(builder) { }
        public string LikeID { get { return Text(); } set { Set(value); } }
    }

    public class KeyRow : LikeRow
    {
        public KeyRow(DataRowBuilder builder) : base(builder) { }
        public string ContextTypeCode { get { return Text(); } set { Set(value); } }
    }

    public class MenuRow : KeyRow
    {
        public MenuRow(DataRowBuilder builder) : base(builder) { }
        public string ContextMenuID { get { return Text(); } set { Set(value); } }
    }

    public class CallerRow : MenuRow
    {
        public CallerRow(DataRowBuilder builder) : base(builder) { }
        public string CalledFrom { get { return Text(); } set { Set(value); } }
    }

    /// <summary>The ContextMenuData tables, keyed as the database keys ContextMenu.</summary>
    public class ContextMenuDataDataSet : DataSet
    {
        public readonly ContextMenuDataTable ContextMenu = new ContextMenuDataTable();
        public readonly ContextMenuItemDataTable ContextMenuItem = new ContextMenuItemDataTable();
        public readonly ContextValidationDataTable ContextValidation = new ContextValidationDataTable();
        public readonly SearchOptionDataTable SearchOption = new SearchOptionDataTable();
        public readonly LaunchOptionDataTable LaunchOption = new LaunchOptionDataTable();
        public readonly AlternateKeyDataTable AlternateKey = new AlternateKeyDataTable();
        public readonly AlternateKeyBindingDataTable AlternateKeyBinding = new AlternateKeyBindingDataTable();
        public readonly WhereClauseBindingDataTable WhereClauseBinding = new WhereClauseBindingDataTable();
        public readonly WhereClauseTokenDataTable WhereClauseToken = new WhereClauseTokenDataTable();
        public readonly AlternateKeyLikeDataTable AlternateKeyLike = new AlternateKeyLikeDataTable();

        public ContextMenuDataDataSet()
        {
            DataSetName = "ContextMenuDataDataSet";
            Tables.AddRange(new DataTable[] { ContextMenu, ContextMenuItem, ContextValidation, SearchOption, LaunchOption,
                AlternateKey, AlternateKeyBinding, WhereClauseBinding, WhereClauseToken, AlternateKeyLike });
            ContextMenu.PrimaryKey = new[] { ContextMenu.Columns["ContextTypeCode"], ContextMenu.Columns["LikeID"] };
        }

        public class ContextMenuDataTable : BOTable<ContextMenuRow>
        {
            public ContextMenuDataTable() : base("ContextMenu", "ContextTypeCode LikeID Description") { }
            public ContextMenuRow NewContextMenuRow() { return NewTypedRow(); }
        }

        public class ContextMenuRow : KeyRow
        {
            public ContextMenuRow(DataRowBuilder builder) : base(builder) { }
            public string Description { get { return Text(); } set { Set(value); } }
        }

        public class ContextMenuItemDataTable : BOTable<ContextMenuItemRow>
        {
            public ContextMenuItemDataTable() : base("ContextMenuItem", "ContextTypeCode LikeID ContextMenuID ContextMenuText TrackerID MenuOrder "
                + "AdapterID ProcessCall ProcessType MenuID SearchMode QSBaseDefault QSContextDefault QSValidation") { }
            public ContextMenuItemRow NewContextMenuItemRow() { return NewTypedRow(); }
        }

        public class ContextMenuItemRow : MenuRow
        {
            public ContextMenuItemRow(DataRowBuilder builder) : base(builder) { }
            public string ContextMenuText { get { return Text(); } set { Set(value); } }
            public string TrackerID { get { return Text(); } set { Set(value); } }
            public int MenuOrder { get { return Number(); } set { Set(value); } }
            public string AdapterID { get { return Text(); } set { Set(value); } }
            public string ProcessCall { get { return Text(); } set { Set(value); } }
            public string ProcessType { get { return Text(); } set { Set(value); } }
            public string MenuID { get { return Text(); } set { Set(value); } }
            public string SearchMode { get { return Text(); } set { Set(value); } }
        }

        public class ContextValidationDataTable : BOTable<ContextValidationRow>
        {
            public ContextValidationDataTable() : base("ContextValidation", "ContextTypeCode LikeID ValidationAdapter ValidationType RetrieverCombo") { }
            public ContextValidationRow NewContextValidationRow() { return NewTypedRow(); }
        }

        public class ContextValidationRow : KeyRow
        {
            public ContextValidationRow(DataRowBuilder builder) : base(builder) { }
            public string ValidationAdapter { get { return Text(); } set { Set(value); } }
            public string ValidationType { get { return Text(); } set { Set(value); } }
        }

        public class SearchOptionDataTable : BOTable<SearchOptionRow>
        {
            public SearchOptionDataTable() : base("SearchOption", "ContextTypeCode LikeID ContextMenuID CalledFrom") { }
            public SearchOptionRow NewSearchOptionRow() { return NewTypedRow(); }
        }

        public class SearchOptionRow : CallerRow
        {
            public SearchOptionRow(DataRowBuilder builder) : base(builder) { }
        }

        public class LaunchOptionDataTable : BOTable<LaunchOptionRow>
        {
            public LaunchOptionDataTable() : base("LaunchOption", "ContextTypeCode LikeID ContextMenuID CalledFrom SeqNum "
                + "LaunchModal EpiReadOnly SuppressPublisher ContextValue") { }
            public LaunchOptionRow NewLaunchOptionRow() { return NewTypedRow(); }
        }

        public class LaunchOptionRow : CallerRow
        {
            public LaunchOptionRow(DataRowBuilder builder) : base(builder) { }
            public int SeqNum { get { return Number(); } set { Set(value); } }
            public bool LaunchModal { get { return Flag(); } set { Set(value); } }
            public bool EpiReadOnly { get { return Flag(); } set { Set(value); } }
            public bool SuppressPublisher { get { return Flag(); } set { Set(value); } }
            public string ContextValue { get { return Text(); } set { Set(value); } }
        }

        public class AlternateKeyDataTable : BOTable<AlternateKeyRow>
        {
            public AlternateKeyDataTable() : base("AlternateKey", "ContextTypeCode LikeID ContextMenuID CalledFrom SeqNum CurrentBinding ContextValue") { }
            public AlternateKeyRow NewAlternateKeyRow() { return NewTypedRow(); }
        }

        public class AlternateKeyRow : CallerRow
        {
            public AlternateKeyRow(DataRowBuilder builder) : base(builder) { }
            public int SeqNum { get { return Number(); } set { Set(value); } }
            public string CurrentBinding { get { return Text(); } set { Set(value); } }
            public string ContextValue { get { return Text(); } set { Set(value); } }
        }

        public class AlternateKeyBindingDataTable : BOTable<AlternateKeyBindingRow>
        {
            public AlternateKeyBindingDataTable() : base("AlternateKeyBinding", "ContextTypeCode LikeID ContextMenuID CalledFrom CurrentBinding SeqNum AlternateKeyBinding") { }
            public AlternateKeyBindingRow NewAlternateKeyBindingRow() { return NewTypedRow(); }
        }

        public class AlternateKeyBindingRow : CallerRow
        {
            public AlternateKeyBindingRow(DataRowBuilder builder) : base(builder) { }
            public string CurrentBinding { get { return Text(); } set { Set(value); } }
            public int SeqNum { get { return Number(); } set { Set(value); } }
            public string AlternateKeyBinding { get { return Text(); } set { Set(value); } }
        }

        public class WhereClauseBindingDataTable : BOTable<WhereClauseBindingRow>
        {
            public WhereClauseBindingDataTable() : base("WhereClauseBinding", "ContextTypeCode LikeID ContextMenuID CalledFrom CurrentBinding "
                + "SearchTable SearchTitle WhereClauseString") { }
            public WhereClauseBindingRow NewWhereClauseBindingRow() { return NewTypedRow(); }
        }

        public class WhereClauseBindingRow : CallerRow
        {
            public WhereClauseBindingRow(DataRowBuilder builder) : base(builder) { }
            public string CurrentBinding { get { return Text(); } set { Set(value); } }
            public string SearchTable { get { return Text(); } set { Set(value); } }
            public string SearchTitle { get { return Text(); } set { Set(value); } }
            public string WhereClauseString { get { return Text(); } set { Set(value); } }
        }

        public class WhereClauseTokenDataTable : BOTable<WhereClauseTokenRow>
        {
            public WhereClauseTokenDataTable() : base("WhereClauseToken", "ContextTypeCode LikeID ContextMenuID CalledFrom CurrentBinding SeqNum BindingToken") { }
            public WhereClauseTokenRow NewWhereClauseTokenRow() { return NewTypedRow(); }
        }

        public class WhereClauseTokenRow : CallerRow
        {
            public WhereClauseTokenRow(DataRowBuilder builder) : base(builder) { }
            public string CurrentBinding { get { return Text(); } set { Set(value); } }
            public int SeqNum { get { return Number(); } set { Set(value); } }
            public string BindingToken { get { return Text(); } set { Set(value); } }
        }

        public class AlternateKeyLikeDataTable : BOTable<AlternateKeyLikeRow>
        {
            public AlternateKeyLikeDataTable() : base("AlternateKeyLike", "ContextTypeCode LikeID ContextMenuID SeqNum LikeField") { }
            public AlternateKeyLikeRow NewAlternateKeyLikeRow() { return NewTypedRow(); }
        }

        public class AlternateKeyLikeRow : MenuRow
        {
            public AlternateKeyLikeRow(DataRowBuilder builder) : base(builder) { }
            public int SeqNum { get { return Number(); } set { Set(value); } }
            public string LikeField { get { return Text(); } set { Set(value); } }
        }
    }

    public class MenuItemRow : LikeRow
    {
        public MenuItemRow(DataRowBuilder builder) : base(builder) { }
        public string MenuItemName { get { return Text(); } set { Set(value); } }
    }

    public class MenuCallerRow : MenuItemRow
    {
        public MenuCallerRow(DataRowBuilder builder) : base(builder) { }
        public string CalledFrom { get { return Text(); } set { Set(value); } }
    }

    /// <summary>The system's context menus as their XML format reads, one table for each part of it.</summary>
    public class ContextMenuDataSet : DataSet
    {
        public readonly BOTable<ContextMenuTableRow> ContextMenuTable = new BOTable<ContextMenuTableRow>("ContextMenuTable", "LikeID Description");
        public readonly BOTable<ContextMenuItemRow> ContextMenuItem = new BOTable<ContextMenuItemRow>("ContextMenuItem",
            "LikeID MenuItemName ProcessCall ProcessType MenuID AdapterID SearchMode QSBaseDefault QSContextDefault QSValidation");
        public readonly BOTable<ContextValidationRow> ContextValidation = new BOTable<ContextValidationRow>("ContextValidation",
            "LikeID ValidationAdapter ValidationType RetrieverCombo");
        public readonly BOTable<SearchOptionsRow> SearchOptions = new BOTable<SearchOptionsRow>("SearchOptions", "LikeID MenuItemName CalledFrom");
        public readonly BOTable<LaunchOptionsRow> LaunchOptions = new BOTable<LaunchOptionsRow>("LaunchOptions",
            "LikeID MenuItemName CalledFrom LaunchModal EpiReadOnly SuppressPublisher ContextValue");
        public readonly BOTable<AlternateKeyRow> AlternateKey = new BOTable<AlternateKeyRow>("AlternateKey",
            "LikeID MenuItemName CalledFrom CurrentBinding ContextValue");
        public readonly BOTable<AlternateKeyBindingRow> AlternateKeyBinding = new BOTable<AlternateKeyBindingRow>("AlternateKeyBinding",
            "LikeID MenuItemName CalledFrom CurrentBinding AlternateKeyBinding");
        public readonly BOTable<WhereClauseBindingRow> WhereClauseBinding = new BOTable<WhereClauseBindingRow>("WhereClauseBinding",
            "LikeID MenuItemName CalledFrom CurrentBinding SearchTable SearchTitle WhereClauseString");
        public readonly BOTable<WhereClauseTokensRow> WhereClauseTokens = new BOTable<WhereClauseTokensRow>("WhereClauseTokens",
            "LikeID MenuItemName CalledFrom CurrentBinding BindingToken");
        public readonly BOTable<AlternateKeyLikeRow> AlternateKeyLike = new BOTable<AlternateKeyLikeRow>("AlternateKeyLike", "LikeID MenuItemName LikeField");

        public ContextMenuDataSet()
        {
            DataSetName = "ContextMenuDataSet";
            Tables.AddRange(new DataTable[] { ContextMenuTable, ContextMenuItem, ContextValidation, SearchOptions, LaunchOptions,
                AlternateKey, AlternateKeyBinding, WhereClauseBinding, WhereClauseTokens, AlternateKeyLike });
        }

        public class ContextMenuTableRow : LikeRow
        {
            public ContextMenuTableRow(DataRowBuilder builder) : base(builder) { }
            public string Description { get { return Text(); } set { Set(value); } }
        }

        public class ContextMenuItemRow : LikeRow { public ContextMenuItemRow(DataRowBuilder builder) : base(builder) { } }
        public class ContextValidationRow : LikeRow { public ContextValidationRow(DataRowBuilder builder) : base(builder) { } }
        public class SearchOptionsRow : LikeRow { public SearchOptionsRow(DataRowBuilder builder) : base(builder) { } }
        public class LaunchOptionsRow : MenuItemRow { public LaunchOptionsRow(DataRowBuilder builder) : base(builder) { } }
        public class AlternateKeyRow : MenuCallerRow { public AlternateKeyRow(DataRowBuilder builder) : base(builder) { } }
        public class AlternateKeyBindingRow : MenuCallerRow { public AlternateKeyBindingRow(DataRowBuilder builder) : base(builder) { } }
        public class WhereClauseBindingRow : LikeRow { public WhereClauseBindingRow(DataRowBuilder builder) : base(builder) { } }
        public class WhereClauseTokensRow : MenuCallerRow { public WhereClauseTokensRow(DataRowBuilder builder) : base(builder) { } }
        public class AlternateKeyLikeRow : MenuItemRow { public AlternateKeyLikeRow(DataRowBuilder builder) : base(builder) { } }
    }

    /// <summary>The GenXData entries: each XXXDef row holds a stored document under its keys.</summary>
    public class GenXDataDataSet : DataSet
    {
        public readonly BOTable<XXXDefRow> XXXDef = new BOTable<XXXDefRow>("XXXDef", "Key1 TypeCode Content");

        public GenXDataDataSet()
        {
            DataSetName = "GenXDataDataSet";
            Tables.Add(XXXDef);
        }

        public class XXXDefRow : BORow
        {
            public XXXDefRow(DataRowBuilder builder) : base(builder) { }
            public string TypeCode { get { return Text(); } set { Set(value); } }
            public string Content { get { return Text(); } set { Set(value); } }
        }
    }
}
