// Stand-in for the ERP application server's business-object datasets: typed datasets written by
// hand, with the tables and the typed row properties that the screen uses and no generated code.
namespace Ice.BO
{
    using System;
    using System.Data;
    using System.Runtime.CompilerServices;
    using static ContextMenuDataDataSet;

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

        internal TRow NewTypedRow()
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
        public string LikeID { get => Text(); set => Set(value); }
    }

    public class KeyRow : LikeRow
    {
        public KeyRow(DataRowBuilder builder) : base(builder) { }
        public string ContextTypeCode { get => Text(); set => Set(value); }
    }

    public class MenuRow : KeyRow
    {
        public MenuRow(DataRowBuilder builder) : base(builder) { }
        public string ContextMenuID => Text();
    }

    public class CallerRow : MenuRow
    {
        public CallerRow(DataRowBuilder builder) : base(builder) { }
        public string CalledFrom => Text();
    }

    /// <summary>The ContextMenuData tables, keyed as the database keys ContextMenu.</summary>
    public class ContextMenuDataDataSet : DataSet
    {
        public readonly BOTable<ContextMenuRow> ContextMenu = new BOTable<ContextMenuRow>("ContextMenu", "ContextTypeCode LikeID Description");
        public readonly BOTable<ContextMenuItemRow> ContextMenuItem = new BOTable<ContextMenuItemRow>("ContextMenuItem",
            "ContextTypeCode LikeID ContextMenuID ContextMenuText TrackerID MenuOrder AdapterID ProcessCall ProcessType MenuID SearchMode "
            + "QSBaseDefault QSContextDefault QSValidation");
        public readonly BOTable<ContextValidationRow> ContextValidation = new BOTable<ContextValidationRow>("ContextValidation",
            "ContextTypeCode LikeID ValidationAdapter ValidationType RetrieverCombo");
        public readonly BOTable<SearchOptionRow> SearchOption = new BOTable<SearchOptionRow>("SearchOption", "ContextTypeCode LikeID ContextMenuID CalledFrom");
        public readonly BOTable<LaunchOptionRow> LaunchOption = new BOTable<LaunchOptionRow>("LaunchOption",
            "ContextTypeCode LikeID ContextMenuID CalledFrom SeqNum LaunchModal EpiReadOnly SuppressPublisher ContextValue");
        public readonly BOTable<AlternateKeyRow> AlternateKey = new BOTable<AlternateKeyRow>("AlternateKey",
            "ContextTypeCode LikeID ContextMenuID CalledFrom SeqNum CurrentBinding ContextValue");
        public readonly BOTable<AlternateKeyBindingRow> AlternateKeyBinding = new BOTable<AlternateKeyBindingRow>("AlternateKeyBinding",
            "ContextTypeCode LikeID ContextMenuID CalledFrom CurrentBinding SeqNum AlternateKeyBinding");
        public readonly BOTable<WhereClauseBindingRow> WhereClauseBinding = new BOTable<WhereClauseBindingRow>("WhereClauseBinding",
            "ContextTypeCode LikeID ContextMenuID CalledFrom CurrentBinding SearchTable SearchTitle WhereClauseString");
        public readonly BOTable<WhereClauseTokenRow> WhereClauseToken = new BOTable<WhereClauseTokenRow>("WhereClauseToken",
            "ContextTypeCode LikeID ContextMenuID CalledFrom CurrentBinding SeqNum BindingToken");
        public readonly BOTable<AlternateKeyLikeRow> AlternateKeyLike = new BOTable<AlternateKeyLikeRow>("AlternateKeyLike",
            "ContextTypeCode LikeID ContextMenuID SeqNum LikeField");

        public ContextMenuDataDataSet()
        {
            DataSetName = "ContextMenuDataDataSet";
            Tables.AddRange(new DataTable[] { ContextMenu, ContextMenuItem, ContextValidation, SearchOption, LaunchOption,
                AlternateKey, AlternateKeyBinding, WhereClauseBinding, WhereClauseToken, AlternateKeyLike });
            ContextMenu.PrimaryKey = new[] { ContextMenu.Columns["ContextTypeCode"], ContextMenu.Columns["LikeID"] };
        }

        public class ContextMenuRow : KeyRow
        {
            public ContextMenuRow(DataRowBuilder builder) : base(builder) { }
            public string Description { get => Text(); set => Set(value); }
        }

        public class ContextMenuItemRow : MenuRow
        {
            public ContextMenuItemRow(DataRowBuilder builder) : base(builder) { }
            public string ContextMenuText => Text();
            public string TrackerID { get => Text(); set => Set(value); }
            public int MenuOrder { get => Number(); set => Set(value); }
            public string AdapterID => Text();
            public string ProcessCall => Text();
            public string ProcessType => Text();
            public string MenuID => Text();
            public string SearchMode => Text();
        }

        public class ContextValidationRow : KeyRow
        {
            public ContextValidationRow(DataRowBuilder builder) : base(builder) { }
            public string ValidationAdapter => Text();
            public string ValidationType => Text();
        }

        public class SearchOptionRow : CallerRow
        {
            public SearchOptionRow(DataRowBuilder builder) : base(builder) { }
        }

        public class LaunchOptionRow : CallerRow
        {
            public LaunchOptionRow(DataRowBuilder builder) : base(builder) { }
            public int SeqNum { get => Number(); set => Set(value); }
            public bool LaunchModal => Flag();
            public bool EpiReadOnly => Flag();
            public bool SuppressPublisher => Flag();
            public string ContextValue => Text();
        }

        public class AlternateKeyRow : CallerRow
        {
            public AlternateKeyRow(DataRowBuilder builder) : base(builder) { }
            public int SeqNum { get => Number(); set => Set(value); }
            public string CurrentBinding => Text();
            public string ContextValue => Text();
        }

        public class AlternateKeyBindingRow : CallerRow
        {
            public AlternateKeyBindingRow(DataRowBuilder builder) : base(builder) { }
            public string CurrentBinding => Text();
            public int SeqNum { get => Number(); set => Set(value); }
            public string AlternateKeyBinding => Text();
        }

        public class WhereClauseBindingRow : CallerRow
        {
            public WhereClauseBindingRow(DataRowBuilder builder) : base(builder) { }
            public string CurrentBinding => Text();
            public string SearchTable => Text();
            public string SearchTitle => Text();
            public string WhereClauseString => Text();
        }

        public class WhereClauseTokenRow : CallerRow
        {
            public WhereClauseTokenRow(DataRowBuilder builder) : base(builder) { }
            public string CurrentBinding => Text();
            public int SeqNum { get => Number(); set => Set(value); }
            public string BindingToken => Text();
        }

        public class AlternateKeyLikeRow : MenuRow
        {
            public AlternateKeyLikeRow(DataRowBuilder builder) : base(builder) { }
            public int SeqNum { get => Number(); set => Set(value); }
            public string LikeField => Text();
        }
    }

    /// <summary>The new-row method of each ContextMenuData table, by the table's name.</summary>
    public static class ContextMenuDataTables
    {
        public static ContextMenuRow NewContextMenuRow(this BOTable<ContextMenuRow> table) => table.NewTypedRow();
        public static ContextMenuItemRow NewContextMenuItemRow(this BOTable<ContextMenuItemRow> table) => table.NewTypedRow();
        public static ContextValidationRow NewContextValidationRow(this BOTable<ContextValidationRow> table) => table.NewTypedRow();
        public static SearchOptionRow NewSearchOptionRow(this BOTable<SearchOptionRow> table) => table.NewTypedRow();
        public static LaunchOptionRow NewLaunchOptionRow(this BOTable<LaunchOptionRow> table) => table.NewTypedRow();
        public static AlternateKeyRow NewAlternateKeyRow(this BOTable<AlternateKeyRow> table) => table.NewTypedRow();
        public static AlternateKeyBindingRow NewAlternateKeyBindingRow(this BOTable<AlternateKeyBindingRow> table) => table.NewTypedRow();
        public static WhereClauseBindingRow NewWhereClauseBindingRow(this BOTable<WhereClauseBindingRow> table) => table.NewTypedRow();
        public static WhereClauseTokenRow NewWhereClauseTokenRow(this BOTable<WhereClauseTokenRow> table) => table.NewTypedRow();
        public static AlternateKeyLikeRow NewAlternateKeyLikeRow(this BOTable<AlternateKeyLikeRow> table) => table.NewTypedRow();
    }

    public class MenuItemRow : LikeRow
    {
        public MenuItemRow(DataRowBuilder builder) : base(builder) { }
        public string MenuItemName => Text();
    }

    public class MenuCallerRow : MenuItemRow
    {
        public MenuCallerRow(DataRowBuilder builder) : base(builder) { }
        public string CalledFrom => Text();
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
            public string Description => Text();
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
            public string TypeCode => Text();
            public string Content => Text();
        }
    }
}
