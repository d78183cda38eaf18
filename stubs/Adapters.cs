// Stand-in for the ERP application server behind the adapters, which can't be had here. It keeps
// each business object's tables as a DataSet XML file in the Server folder of the current
// directory, and the system's context menus in Server/ContextMenu.xml.
namespace Ice.Adapters
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Linq;
    using System.Xml.Linq;
    using Ice.BO;
    using Ice.Lib.Searches;

    /// <summary>
    /// An adapter on a stored business object. Its first table is the head: the other tables'
    /// rows belong to the head row whose primary key they share.
    /// </summary>
    public abstract class StoreAdapter<TData> where TData : DataSet, new()
    {
        readonly string name;
        string path;
        protected readonly TData data = new TData();
        readonly DataTable list = new DataTable();

        protected StoreAdapter(string name)
        {
            this.name = name;
            foreach (DataColumn column in data.Tables[0].Columns)
                list.Columns.Add(column.ColumnName, column.DataType);
        }

        internal static string ServerFile(string fileName)
        {
            return Path.Combine(Directory.GetCurrentDirectory(), "Server", fileName);
        }

        public void BOConnect()
        {
            path = ServerFile(name + ".xml");
        }

        TData Read()
        {
            TData store = new TData();
            if (File.Exists(path))
                store.ReadXml(path);
            return store;
        }

        /// <summary>Saves the rows added, changed or deleted since the last load or save, then accepts them.</summary>
        public void Update()
        {
            Commit(data.Tables.Cast<DataTable>().SelectMany(table => table.Rows.Cast<DataRow>())
                .Where(row => row.RowState != DataRowState.Unchanged).ToList());
        }

        public void Delete(DataRow row)
        {
            row.Delete();
            Commit(new[] { row });
        }

        void Commit(IList<DataRow> rows)
        {
            TData store = Read();
            foreach (DataRow row in rows.Where(row => row.RowState != DataRowState.Detached))
            {
                DataTable table = store.Tables[row.Table.TableName];
                if (row.RowState == DataRowState.Added)
                {
                    table.Rows.Add(row.ItemArray);
                    continue;
                }
                DataRow stored = table.Rows.Cast<DataRow>().First(candidate => table.Columns.Cast<DataColumn>()
                    .All(column => Equals(candidate[column], row[column.ColumnName, DataRowVersion.Original])));
                if (row.RowState == DataRowState.Deleted)
                    stored.Delete();
                else
                    stored.ItemArray = row.ItemArray;
            }
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            store.WriteXml(path);
            foreach (DataRow row in rows)
                row.AcceptChanges();
        }

        /// <summary>
        /// Replaces the loaded data with the stored head rows that select takes, and with the rows
        /// of the other tables that select takes and that belong to them.
        /// </summary>
        protected List<DataRow> Load(Func<DataTable, IEnumerable<DataRow>> select)
        {
            TData store = Read();
            ClearData();
            DataTable head = store.Tables[0];
            List<DataRow> found = select(head).ToList();
            foreach (DataTable table in store.Tables)
            {
                IEnumerable<DataRow> rows = table == head ? found : select(table)
                    .Where(row => found.Any(owner => head.PrimaryKey.All(key => Equals(row[key.ColumnName], owner[key]))));
                foreach (DataRow row in rows)
                    data.Tables[table.TableName].ImportRow(row);
            }
            data.AcceptChanges();
            return found;
        }

        /// <summary>Loads every stored row that the where clause of its table selects, and lists the head rows found.</summary>
        public DataTable InvokeSearch(SearchOptions options)
        {
            list.Clear();
            foreach (DataRow row in Load(table => table.Select(options.WhereClauses[table.TableName] as string)))
                list.Rows.Add(row.ItemArray);
            return list;
        }

        public void ClearData()
        {
            data.Clear();
        }

        public void ClearList()
        {
            list.Clear();
        }
    }

    public class ContextMenuDataAdapter : StoreAdapter<ContextMenuDataDataSet>
    {
        public ContextMenuDataAdapter(object sender) : base("ContextMenuData")
        {
        }

        public ContextMenuDataDataSet ContextMenuDataData
        {
            get { return data; }
        }

        public void GetByID(string likeID)
        {
            Load(table => table.Select().Where(row => Equals(row["LikeID"], likeID)));
        }
    }

    public class GenXDataAdapter : StoreAdapter<GenXDataDataSet>
    {
        public GenXDataAdapter(object sender) : base("GenXData")
        {
        }

        public GenXDataDataSet GenXDataData
        {
            get { return data; }
        }
    }

    /// <summary>Reads context menus in their XML format: the system's own, or a stored custom one.</summary>
    public class ContextMenuAdapter
    {
        string path;

        public ContextMenuAdapter(object sender)
        {
        }

        public void BOConnect()
        {
            path = ContextMenuDataAdapter.ServerFile("ContextMenu.xml");
        }

        public void CreateContextMenuDS(string fileName)
        {
            Read(XDocument.Load(path)).WriteXml(fileName);
        }

        public string GetLikeIDXML(string likeID)
        {
            XElement like = XDocument.Load(path).Root.Element(likeID);
            return like == null ? string.Empty : like.ToString();
        }

        public ContextMenuDataSet CustomContextData(string content)
        {
            return Read(XDocument.Parse(content));
        }

        static ContextMenuDataSet Read(XDocument document)
        {
            ContextMenuDataSet ds = new ContextMenuDataSet();
            foreach (XElement like in document.Root.Elements())
            {
                string likeID = like.Name.LocalName;
                Add(ds.ContextMenuTable, like, "LikeID", likeID);
                foreach (XElement item in like.Elements("MenuItem"))
                {
                    string name = (string)item.Element("Name");
                    Add(ds.ContextMenuItem, item, "LikeID", likeID, "MenuItemName", name);
                    foreach (XElement field in item.Elements("AlternateKeyLike"))
                        Add(ds.AlternateKeyLike, field, "LikeID", likeID, "MenuItemName", name, "LikeField", field.Value);
                    foreach (XElement search in item.Elements("SearchOptions").Elements("CalledFrom"))
                    {
                        string caller = (string)search.Element("CallerName");
                        Add(ds.SearchOptions, search, "LikeID", likeID, "MenuItemName", name, "CalledFrom", caller);
                        foreach (XElement binding in search.Elements("WhereClauseBinding"))
                        {
                            Add(ds.WhereClauseBinding, binding, "LikeID", likeID, "MenuItemName", name, "CalledFrom", caller);
                            foreach (XElement token in binding.Elements("WhereClauseBindingToken"))
                                Add(ds.WhereClauseTokens, token, "LikeID", likeID, "MenuItemName", name, "CalledFrom", caller,
                                    "CurrentBinding", (string)binding.Element("CurrentBinding"), "BindingToken", token.Value);
                        }
                    }
                    foreach (XElement launch in item.Elements("LaunchOptions").Elements("CalledFrom"))
                    {
                        string caller = (string)launch.Element("CallerName");
                        Add(ds.LaunchOptions, launch, "LikeID", likeID, "MenuItemName", name, "CalledFrom", caller,
                            "ContextValue", WholeContextValue(launch));
                        foreach (XElement key in launch.Elements("AlternateKey"))
                        {
                            string binding = (string)key.Element("CurrentBinding") ?? "<ALL>";
                            Add(ds.AlternateKey, key, "LikeID", likeID, "MenuItemName", name, "CalledFrom", caller,
                                "CurrentBinding", binding, "ContextValue", WholeContextValue(key));
                            foreach (XElement keyBinding in key.Elements("AlternateKeyBinding"))
                                Add(ds.AlternateKeyBinding, keyBinding, "LikeID", likeID, "MenuItemName", name, "CalledFrom", caller,
                                    "CurrentBinding", binding, "AlternateKeyBinding", keyBinding.Value);
                        }
                    }
                }
                foreach (XElement validation in like.Elements("Validation"))
                    Add(ds.ContextValidation, validation, "LikeID", likeID);
            }
            return ds;
        }

        static string WholeContextValue(XElement element)
        {
            XElement contextValue = element.Element("ContextValue");
            return contextValue == null ? null : contextValue.ToString(SaveOptions.DisableFormatting);
        }

        /// <summary>
        /// Adds a row whose columns take the text of the element's children of the same name,
        /// then the values named in pairs. A part that is absent stays null.
        /// </summary>
        static void Add(DataTable table, XElement element, params string[] values)
        {
            DataRow row = table.NewRow();
            foreach (DataColumn column in table.Columns)
            {
                XElement field = element.Element(column.ColumnName);
                if (field != null)
                    row[column] = field.Value;
            }
            for (int i = 0; i < values.Length; i += 2)
                row[values[i]] = (object)values[i + 1] ?? DBNull.Value;
            table.Rows.Add(row);
        }
    }
}
