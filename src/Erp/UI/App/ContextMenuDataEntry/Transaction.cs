/*
 * Backs a single-view data entry screen for context menu data and moves that data between a
 * ContextMenuDataSet and the data adapter's tables in both directions. UpdateDB imports a
 * ContextMenuDataSet, either passed in or read from a fixed XML file, table by table into a newly
 * connected data adapter, stamping each row with one context type code and numbering child rows
 * within runs of equal keys. CreateXMLFile goes the other way: it reads the tables loaded in the
 * data adapter field and nests them into one XML element per LikeID. LoadCustomData feeds stored
 * custom definitions through UpdateDB. TransactionLoad must run before the export, compare,
 * dataset-file and custom-load methods, because they read the adapter fields it sets.
 */
namespace Erp.UI.App.ContextMenuDataEntry
{
    using System;
    using System.Collections;
    using System.Data;
    using System.Linq;
    using System.Windows.Forms;
    using System.Xml;
    using System.Xml.Linq;
    using Ice.Adapters;
    using Ice.BO;
    using Ice.Lib;
    using Ice.Lib.Searches;
    using Ice.Lib.Framework;

    /// <summary>
    /// Transaction for the context menu entry form: the standard search, get, update and delete
    /// overrides forward to one data adapter, and the public methods import, export and compare
    /// context menu data.
    /// </summary>
    public class Transaction : EpiSingleViewTransaction
    {
        /// <summary>
        /// Data adapter whose ContextMenu table backs the view and whose loaded tables are the
        /// source that CreateXMLFile and its helper methods read from.
        /// </summary>
        ContextMenuDataAdapter adapter;
        /// <summary>
        /// Second adapter, used only to build, fetch or convert context menu data:
        /// CreateContextMenuDS, GetLikeIDXML and CustomContextData.
        /// </summary>
        ContextMenuAdapter contextMenuAdapter;
        public Transaction(object Sender): base(Sender)
        {

        }
        /// <summary>
        /// Both adapters are constructed and connected here, so every later method that reads
        /// either field depends on this having run first.
        /// </summary>
        public override void TransactionLoad()
        {
            adapter = new ContextMenuDataAdapter(this);
            adapter.BOConnect();
            contextMenuAdapter = new ContextMenuAdapter(this);
            contextMenuAdapter.BOConnect();
            // The DataView wraps the ContextMenu table of the adapter created above, so it has to
            // come after that adapter exists; the view is then added under the name "ContextMenu",
            // the same prefix OnButtonClick checks for.
            view.dataView = new DataView(adapter.ContextMenuDataData.ContextMenu);
            this.Add("ContextMenu", view);
            DisableKeyField();
         }

        /// <summary>
        /// Only the binding "ContextMenu.Search" is handled; any other button binding falls through
        /// with no action and without calling the base method.
        /// </summary>
        protected override void OnButtonClick(string EpiBinding)
        {
            if (EpiBinding == "ContextMenu.Search")
            {
                // Builds automatic-list search options in multi-row dataset mode, so the search
                // can return more than one ContextMenu row at once.
                SearchOptions sOptions = new SearchOptions(SearchMode.AutomaticList);
                sOptions.DataSetMode = DataSetMode.MultiDataSetRow;
                OnInvokeSearch(sOptions);
            }
        }
        /// <summary>
        /// Overridden to show a completion message only; no new row is added to any table.
        /// </summary>
        protected override void GetNew()
        {
            MessageBox.Show("Loading Connetext Menu data completed.",
                "Context Data", MessageBoxButtons.OK);
        }
        protected override void Update()
        {
            adapter.Update();

        }
        protected override void InvokeSearch(SearchOptions o)
        {
            // The adapter's search result is kept in SearchResult for the base transaction to
            // read.
            SearchResult = adapter.InvokeSearch(o);
        }
        protected override void GetByID(string s)
        {
            this.adapter.GetByID(s);
        }
        protected override void Delete(DataRow dr)
        {
            adapter.Delete(dr);
        }
        /// <summary>
        /// Base datasets are cleared first, then the adapter's data and its list.
        /// </summary>
        protected override void ClearDataSets()
        {
            base.ClearDataSets();
            this.adapter.ClearData();
            this.adapter.ClearList();
        }
        public override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
        /// <summary>
        /// Writes the context menu dataset to the same fixed file path that UpdateDB reads from
        /// when it is handed a null dataset, so the two can be used as a pair.
        /// </summary>
        public void CreateContextMenuDS()
        {
            string outputFileName = @"C:\_projects\ContextMenuData\dsContextData.xml";
            contextMenuAdapter.CreateContextMenuDS(outputFileName);
        }

        /// <summary>
        /// Writes two files side by side for the same LikeID, e.g. "Vendor" gives VendorNew.xml
        /// from this transaction's export and VendorOrg.xml from the ContextMenuAdapter. The likeID
        /// only names the New file; CreateXMLFile still exports every ContextMenu row loaded in the
        /// adapter.
        /// </summary>
        public void CreateCompareXML(string likeID)
        {
            string ContextDataXMLNew = @"C:\_projects\ContextMenuData\" +  likeID + "New.xml";
            // The New file is saved before the Org text is fetched, so if LoadXml below throws an
            // XmlException on text that is not well-formed, the New file is left on disk with no
            // matching Org file.
            CreateXMLFile(ContextDataXMLNew);
            string ContextDataXMLOrg = @"C:\_projects\ContextMenuData\" + likeID + "Org.xml";
            string xmlOrg = contextMenuAdapter.GetLikeIDXML(likeID);
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xmlOrg);
            doc.Save(ContextDataXMLOrg);
        }
        /// <summary>
        /// Imports one ContextMenuDataSet into a newly connected data adapter, stamping each copied
        /// row with contextTypeCode. A null dataset falls back to the fixed XML file. Tables are
        /// copied parents first: ContextMenu, items, validation, search options, then the launch,
        /// key, binding and token tables.
        /// </summary>
        public void UpdateDB(ContextMenuDataSet dsContextMenu, string contextTypeCode)
        {
            ContextMenuDataSet ds;
            if (dsContextMenu != null)
                ds = dsContextMenu;
            else
            {
                ds = new ContextMenuDataSet();
                ds.ReadXml(@"C:\_projects\ContextMenuData\dsContextData.xml");
            }
            // This local adapter hides the field of the same name, so imported rows go into a
            // separate dataset from the one the form's view is bound to and from the one
            // CreateXMLFile reads.
            ContextMenuDataAdapter adapter = new ContextMenuDataAdapter(this);
            adapter.BOConnect();

            // A search with an empty criteria table is run on the new adapter before any row is
            // added.
            SearchOptions sO = SearchOptions.CreateRuntimeSearch(new Hashtable(), DataSetMode.MultiDataSetRow);
            adapter.InvokeSearch(sO);

            // These previous-key values are shared by every loop below and are never cleared
            // between tables. seqNum is reset to 0 before each table that it numbers, so the first
            // row of a table counts 1 even when its keys match the last row of the table before it.
            string prevMenuItemName = "";
            string prevLikeID = "";
            string prevCalledFrom = "";
            int seqNum = 0;
            foreach (ContextMenuDataSet.ContextMenuTableRow row in ds.ContextMenuTable)
            {
                // Only the ContextMenu table is filtered: a row whose LikeID is "Version",
                // "VERSION" or any other casing is not copied, while rows in the other tables are
                // copied regardless of LikeID.
                if (!row.LikeID.Equals("Version", StringComparison.OrdinalIgnoreCase))
                {
                    ContextMenuDataDataSet.ContextMenuRow cmRow = adapter.ContextMenuDataData.ContextMenu.NewContextMenuRow();
                    cmRow.LikeID = row.LikeID;
                    cmRow.Description = row.Description;
                    cmRow.ContextTypeCode = contextTypeCode;
                    adapter.ContextMenuDataData.ContextMenu.Rows.Add(cmRow);
                    // Update is called once per added row in this and every loop below, so the
                    // rows are passed to the adapter one at a time rather than as one batch at the
                    // end.
                    adapter.Update();
                }
            }

            // MenuOrder counts within consecutive runs of one LikeID in source order, e.g. LikeIDs
            // A, A, B, A give MenuOrder 1, 2, 1, 1, so the source rows need to be grouped by
            // LikeID for the numbers to be unique per LikeID.
            prevLikeID = "";
            foreach (ContextMenuDataSet.ContextMenuItemRow row in ds.ContextMenuItem)
            {
                if (prevLikeID.Equals(row.LikeID))
                {
                    seqNum++;
                }
                else
                {
                    seqNum = 1;
                    prevLikeID = row.LikeID;
                }
                // TrackerID is always set to an empty string, since the source table supplies no
                // value for it.
                ContextMenuDataDataSet.ContextMenuItemRow cmItemRow = adapter.ContextMenuDataData.ContextMenuItem.NewContextMenuItemRow();
                cmItemRow.LikeID = row.LikeID;
                cmItemRow.ContextTypeCode = contextTypeCode;
                cmItemRow.TrackerID = string.Empty;
                // MenuItemName fills both ContextMenuID and ContextMenuText, so the key and the
                // shown text start out equal; the export later looks up child rows by
                // ContextMenuID.
                updateField(row, cmItemRow, "MenuItemName", "ContextMenuID");
                updateField(row, cmItemRow, "MenuItemName", "ContextMenuText");
                updateField(row, cmItemRow, "AdapterID", "AdapterID");
                updateField(row, cmItemRow, "MenuItemName", "ContextMenuID");
                updateField(row, cmItemRow, "ProcessCall", "ProcessCall");
                updateField(row, cmItemRow, "ProcessType", "ProcessType");
                updateField(row, cmItemRow, "MenuID", "MenuID");
                updateField(row, cmItemRow, "SearchMode", "SearchMode");
                updateField(row, cmItemRow, "MenuID", "MenuID");
                updateField(row, cmItemRow, "QSBaseDefault", "QSBaseDefault");
                updateField(row, cmItemRow, "QSContextDefault", "QSContextDefault");
                updateField(row, cmItemRow, "QSValidation", "QSValidation");
                updateField(row, cmItemRow, "QSContextDefault", "QSContextDefault");
                // MenuOrder is what addMenuItems sorts by when writing MenuItem elements.
                cmItemRow.MenuOrder = seqNum;
                adapter.ContextMenuDataData.ContextMenuItem.Rows.Add(cmItemRow);
                adapter.Update();
            }

            // Validation rows carry no sequence number; the export writes them in table order.
            foreach (ContextMenuDataSet.ContextValidationRow row in ds.ContextValidation)
            {
                ContextMenuDataDataSet.ContextValidationRow cmValidationRow = adapter.ContextMenuDataData.ContextValidation.NewContextValidationRow();
                cmValidationRow.LikeID = row.LikeID;
                cmValidationRow.ContextTypeCode = contextTypeCode;
                updateField(row, cmValidationRow, "ValidationAdapter", "ValidationAdapter");
                updateField(row, cmValidationRow, "ValidationType", "ValidationType");
                updateField(row, cmValidationRow, "RetrieverCombo", "RetrieverCombo");
                adapter.ContextMenuDataData.ContextValidation.Rows.Add(cmValidationRow);
                adapter.Update();
            }
            // Search option rows carry no sequence number; the MenuItemName to ContextMenuID
            // mapping is what lets addSearchOptions find them under their menu item.
            foreach (ContextMenuDataSet.SearchOptionsRow row in ds.SearchOptions)
            {
                ContextMenuDataDataSet.SearchOptionRow cmSearchRow = adapter.ContextMenuDataData.SearchOption.NewSearchOptionRow();
                cmSearchRow.LikeID = row.LikeID;
                cmSearchRow.ContextTypeCode = contextTypeCode;
                updateField(row, cmSearchRow, "CalledFrom", "CalledFrom");
                updateField(row, cmSearchRow, "MenuItemName", "ContextMenuID");
                adapter.ContextMenuDataData.SearchOption.Rows.Add(cmSearchRow);
                adapter.Update();
            }
            seqNum = 0;
            // Launch options are numbered within runs of equal LikeID and MenuItemName, e.g. (A,
            // Open), (A, Open), (A, Find) give SeqNum 1, 2, 1; CalledFrom is not part of the key,
            // so several callers of one menu item share one count.
            foreach (ContextMenuDataSet.LaunchOptionsRow row in ds.LaunchOptions)
            {
                if (prevLikeID.Equals(row.LikeID) && prevMenuItemName.Equals(row.MenuItemName))
                {
                    seqNum++;
                }
                else
                {
                    seqNum = 1;
                    prevMenuItemName = row.MenuItemName;
                    prevLikeID = row.LikeID;
                }
                ContextMenuDataDataSet.LaunchOptionRow cmLaunchRow = adapter.ContextMenuDataData.LaunchOption.NewLaunchOptionRow();
                cmLaunchRow.LikeID = row.LikeID;
                cmLaunchRow.ContextTypeCode = contextTypeCode;
                updateField(row, cmLaunchRow, "CalledFrom", "CalledFrom");
                updateField(row, cmLaunchRow, "MenuItemName", "ContextMenuID");
                updateField(row, cmLaunchRow, "LaunchModal", "LaunchModal");
                updateField(row, cmLaunchRow, "EpiReadOnly", "EpiReadOnly");
                updateField(row, cmLaunchRow, "SuppressPublisher", "SuppressPublisher");
                updateField(row, cmLaunchRow, "ContextValue", "ContextValue");
                cmLaunchRow.SeqNum = seqNum;
                adapter.ContextMenuDataData.LaunchOption.Rows.Add(cmLaunchRow);
                adapter.Update();
            }
            seqNum = 0;
            // Alternate keys are numbered within runs of equal LikeID, MenuItemName and
            // CalledFrom; CurrentBinding is not part of the key.
            foreach (ContextMenuDataSet.AlternateKeyRow row in ds.AlternateKey)
            {
                if (prevLikeID.Equals(row.LikeID) && prevMenuItemName.Equals(row.MenuItemName) && prevCalledFrom.Equals(row.CalledFrom))
                {
                    seqNum++;
                }
                else
                {
                    seqNum = 1;
                    prevMenuItemName = row.MenuItemName;
                    prevLikeID = row.LikeID;
                    prevCalledFrom = row.CalledFrom;
                }
                ContextMenuDataDataSet.AlternateKeyRow cmAlternateKeyRow = adapter.ContextMenuDataData.AlternateKey.NewAlternateKeyRow();
                cmAlternateKeyRow.LikeID = row.LikeID;
                cmAlternateKeyRow.ContextTypeCode = contextTypeCode;
                updateField(row, cmAlternateKeyRow, "CalledFrom", "CalledFrom");
                updateField(row, cmAlternateKeyRow, "MenuItemName", "ContextMenuID");
                updateField(row, cmAlternateKeyRow, "CurrentBinding", "CurrentBinding");
                updateField(row, cmAlternateKeyRow, "ContextValue", "ContextValue");
                cmAlternateKeyRow.SeqNum = seqNum;
                adapter.ContextMenuDataData.AlternateKey.Rows.Add(cmAlternateKeyRow);
                adapter.Update();
            }
            seqNum = 0;
            // Bindings are numbered within runs of equal LikeID, MenuItemName and CalledFrom,
            // ignoring CurrentBinding, so bindings under two CurrentBinding values in one run keep
            // one count; the export filters by CurrentBinding and sorts by SeqNum, which still
            // keeps their source order.
            foreach (ContextMenuDataSet.AlternateKeyBindingRow row in ds.AlternateKeyBinding)
            {
                if (prevLikeID.Equals(row.LikeID) && prevMenuItemName.Equals(row.MenuItemName) && prevCalledFrom.Equals(row.CalledFrom))
                {
                    seqNum++;
                }
                else
                {
                    seqNum = 1;
                    prevMenuItemName = row.MenuItemName;
                    prevLikeID = row.LikeID;
                    prevCalledFrom = row.CalledFrom;
                }
                ContextMenuDataDataSet.AlternateKeyBindingRow cmAlternateKeyBindingRow = adapter.ContextMenuDataData.AlternateKeyBinding.NewAlternateKeyBindingRow();
                cmAlternateKeyBindingRow.LikeID = row.LikeID;
                cmAlternateKeyBindingRow.ContextTypeCode = contextTypeCode;
                updateField(row, cmAlternateKeyBindingRow, "CalledFrom", "CalledFrom");
                updateField(row, cmAlternateKeyBindingRow, "MenuItemName", "ContextMenuID");
                updateField(row, cmAlternateKeyBindingRow, "CurrentBinding", "CurrentBinding");
                updateField(row, cmAlternateKeyBindingRow, "AlternateKeyBinding", "AlternateKeyBinding");
                cmAlternateKeyBindingRow.SeqNum = seqNum;
                adapter.ContextMenuDataData.AlternateKeyBinding.Rows.Add(cmAlternateKeyBindingRow);
                adapter.Update();
            }
            // Where-clause bindings carry no sequence number; the export writes them in table
            // order per caller.
            foreach (ContextMenuDataSet.WhereClauseBindingRow row in ds.WhereClauseBinding)
            {
                ContextMenuDataDataSet.WhereClauseBindingRow cmWhereClauseBindingRow = adapter.ContextMenuDataData.WhereClauseBinding.NewWhereClauseBindingRow();
                cmWhereClauseBindingRow.LikeID = row.LikeID;
                cmWhereClauseBindingRow.ContextTypeCode = contextTypeCode;
                updateField(row, cmWhereClauseBindingRow, "MenuItemName", "ContextMenuID");
                updateField(row, cmWhereClauseBindingRow, "CalledFrom", "CalledFrom");
                updateField(row, cmWhereClauseBindingRow, "CurrentBinding", "CurrentBinding");
                updateField(row, cmWhereClauseBindingRow, "SearchTable", "SearchTable");
                updateField(row, cmWhereClauseBindingRow, "SearchTitle", "SearchTitle");
                updateField(row, cmWhereClauseBindingRow, "WhereClauseString", "WhereClauseString");
                adapter.ContextMenuDataData.WhereClauseBinding.Rows.Add(cmWhereClauseBindingRow);
                adapter.Update();
            }
            seqNum = 0;
            // Tokens are numbered within runs of equal LikeID, MenuItemName and CalledFrom;
            // addWhereClauseBinding later selects them by CurrentBinding as well and orders them
            // by this SeqNum.
            foreach (ContextMenuDataSet.WhereClauseTokensRow row in ds.WhereClauseTokens)
            {
                if (prevLikeID.Equals(row.LikeID) && prevMenuItemName.Equals(row.MenuItemName) && prevCalledFrom.Equals(row.CalledFrom))
                {
                    seqNum++;
                }
                else
                {
                    seqNum = 1;
                    prevMenuItemName = row.MenuItemName;
                    prevLikeID = row.LikeID;
                    prevCalledFrom = row.CalledFrom;
                }
                ContextMenuDataDataSet.WhereClauseTokenRow cmWhereClauseTokenRow = adapter.ContextMenuDataData.WhereClauseToken.NewWhereClauseTokenRow();
                cmWhereClauseTokenRow.LikeID = row.LikeID;
                cmWhereClauseTokenRow.ContextTypeCode = contextTypeCode;
                updateField(row, cmWhereClauseTokenRow, "MenuItemName", "ContextMenuID");
                updateField(row, cmWhereClauseTokenRow, "CalledFrom", "CalledFrom");
                updateField(row, cmWhereClauseTokenRow, "CurrentBinding", "CurrentBinding");
                updateField(row, cmWhereClauseTokenRow, "BindingToken", "BindingToken");
                cmWhereClauseTokenRow.SeqNum = seqNum;
                adapter.ContextMenuDataData.WhereClauseToken.Rows.Add(cmWhereClauseTokenRow);
                adapter.Update();
            }
            seqNum = 0;
            // Like fields are numbered within runs of equal LikeID and MenuItemName, the same key
            // that addAlternateKeyLike filters on before sorting by SeqNum.
            foreach (ContextMenuDataSet.AlternateKeyLikeRow row in ds.AlternateKeyLike)
            {
                if (prevLikeID.Equals(row.LikeID) && prevMenuItemName.Equals(row.MenuItemName))
                {
                    seqNum++;
                }
                else
                {
                    seqNum = 1;
                    prevMenuItemName = row.MenuItemName;
                    prevLikeID = row.LikeID;
                }
                ContextMenuDataDataSet.AlternateKeyLikeRow cmAlternateKeyLikeRow = adapter.ContextMenuDataData.AlternateKeyLike.NewAlternateKeyLikeRow();
                cmAlternateKeyLikeRow.LikeID = row.LikeID;
                cmAlternateKeyLikeRow.ContextTypeCode = contextTypeCode;
                updateField(row, cmAlternateKeyLikeRow, "MenuItemName", "ContextMenuID");
                updateField(row, cmAlternateKeyLikeRow, "LikeField", "LikeField");
                cmAlternateKeyLikeRow.SeqNum = seqNum;
                adapter.ContextMenuDataData.AlternateKeyLike.Rows.Add(cmAlternateKeyLikeRow);
                adapter.Update();
            }
        }
        /// <summary>
        /// Copies one column by name. A DBNull source value becomes an empty string when the
        /// destination column is a string column; for any other column type it shows the type name
        /// in a message box and leaves the destination at the value the new row was created with. A
        /// column name missing from either table makes the DataRow indexer throw an
        /// ArgumentException.
        /// </summary>
        private void updateField(DataRow sourceRow, DataRow destRow, string sourceField, string destField)
        {
            if (sourceRow[sourceField] != System.DBNull.Value)
                destRow[destField] = sourceRow[sourceField];
            else
            {
                // The column type is compared by its full type name, so only System.String
                // qualifies; e.g. a null source value for a System.Int32 column shows "FieldType:
                // System.Int32".
                if (destRow.Table.Columns[destField].DataType.ToString() == "System.String")
                    destRow[destField] = String.Empty;
                else
                    MessageBox.Show("FieldType: " + destRow.Table.Columns[destField].DataType.ToString());
            }
        }
        /// <summary>
        /// Builds one XML document from the tables loaded in the adapter field: a ContextMenuing
        /// root, then one child per ContextMenu row, each holding its menu items and then its
        /// validations. A null or empty file name falls back to a fixed path, and the file is
        /// written before the completion message is shown.
        /// </summary>
        public void CreateXMLFile(string ContextDataFileName)
        {
            XDocument contextDocument = new XDocument();

            //Create root and head of Context Data file            
            contextDocument.Add(new XElement("ContextMenuing"));

            //Create Level for Every ContextLike in the ContextMenu table
            //Like table - This is the Like ID that matches the MenuItemName in the ContextMenuItems  (Vendor -Vendor Detail)
            //LaunchOption - This is the calledFrom value and does not appear in any data sets, this is just an associattion value
            //SearchOptions - This is the calledFrom value and does not appear in any data sets, this is just an association value
            //These three items - Like ID, called from, and Items are the top levels of the ERP Context Menu system
            XElement contextElement = contextDocument.Element("ContextMenuing");

            //LikeDesktopID
            foreach (ContextMenuDataDataSet.ContextMenuRow likeDesktopRow in adapter.ContextMenuDataData.ContextMenu)
            {
                // The LikeID itself becomes the element name, so it must be a valid XML name; a
                // value with a space or a leading digit makes the XElement constructor throw an
                // XmlException. Duplicate LikeIDs give sibling elements with the same name.
                XElement likeElement = new XElement(likeDesktopRow.LikeID);
                contextElement.Add(likeElement);
                // Menu items are added before validations, so within each Like element all
                // MenuItem elements come first.
                addMenuItems(likeElement, likeDesktopRow.LikeID);
                addValidation(likeElement,likeDesktopRow.LikeID);
            }
            string fileName = ContextDataFileName;
            if (String.IsNullOrEmpty(ContextDataFileName))
            {
                fileName = @"C:\_projects\ContextMenuData\ContextMenuData.xml";
            }           
            // XDocument.Save overwrites any existing file at that path.
            contextDocument.Save(fileName);
            MessageBox.Show("Processing completed. File created: " + fileName);
        }
        /// <summary>
        /// Writes one MenuItem per ContextMenuItem row of this LikeID, in MenuOrder order. Each
        /// gets its six value elements, then any AlternateKeyLike entries, then SearchOptions, then
        /// LaunchOptions, matching the child order of the add calls below.
        /// </summary>
        void addMenuItems(XElement likeElement, string likeID)
        {
            var menuItems = from contextMenu in adapter.ContextMenuDataData.ContextMenuItem.Rows.Cast<ContextMenuDataDataSet.ContextMenuItemRow>()
                            where contextMenu.LikeID == likeID
                            orderby contextMenu.MenuOrder
                            select contextMenu;

            foreach (ContextMenuDataDataSet.ContextMenuItemRow row in menuItems)
            {
                XElement menuItemElement = new XElement("MenuItem",
                    new XElement("Name", row.ContextMenuText),
                    new XElement("ProcessCall", row.ProcessCall),
                    new XElement("ProcessType", row.ProcessType),
                    new XElement("MenuID", row.MenuID),
                    new XElement("AdapterID", row.AdapterID),
                    new XElement("SearchMode", row.SearchMode));
                // Children are looked up by ContextMenuID, the key that the import writes into
                // them; ContextMenuText is only the name shown.
                addAlternateKeyLike(menuItemElement, likeID, row.ContextMenuID);
                addSearchOptions(menuItemElement, likeID ,row.ContextMenuID);
                addLaunchOption(menuItemElement, likeID, row.ContextMenuID);
                likeElement.Add(menuItemElement);
            }
        }
        /// <summary>
        /// Writes one Validation element per ContextValidation row of this LikeID, in table order,
        /// with only the adapter and type columns; RetrieverCombo is not written.
        /// </summary>
        void addValidation(XElement likeElement, string likeID)
        {
            var validationItems = from validation in adapter.ContextMenuDataData.ContextValidation.Rows.Cast<ContextMenuDataDataSet.ContextValidationRow>()
                            where validation.LikeID == likeID
                            select validation;

            foreach (ContextMenuDataDataSet.ContextValidationRow row in validationItems)
            {
                XElement validationElement = new XElement("Validation",
                    new XElement("ValidationAdapter", row.ValidationAdapter),
                    new XElement("ValidationType", row.ValidationType));
                likeElement.Add(validationElement);
            }
        }

        /// <summary>
        /// The SearchOptions wrapper is added only when at least one row matches, so a menu item
        /// with no search options has no empty wrapper. Each matching row becomes a CalledFrom
        /// element with its CallerName and its where-clause bindings.
        /// </summary>
        void addSearchOptions(XElement menuItemElement, string likeID, string menuItem)
        {
            var searchOptions = from search in adapter.ContextMenuDataData.SearchOption.Rows.Cast<ContextMenuDataDataSet.SearchOptionRow>()
                    where search.LikeID == likeID && search.ContextMenuID == menuItem
                    select search;

            if (searchOptions.Count() > 0)
            {
                XElement searchOptionElement = new XElement("SearchOptions");
                foreach (ContextMenuDataDataSet.SearchOptionRow searchRow in searchOptions)
                {
                    XElement searchCalledFromElement = new XElement("CalledFrom");
                    searchCalledFromElement.Add(new XElement("CallerName", searchRow.CalledFrom));
                    // menuItem is the ContextMenuID passed down from addMenuItems, which is the
                    // key the binding rows were stored under by UpdateDB.
                    addWhereClauseBinding(searchCalledFromElement,likeID,menuItem,searchRow.CalledFrom);
                    searchOptionElement.Add(searchCalledFromElement);
                }
                menuItemElement.Add(searchOptionElement);
            }
        }
        /// <summary>
        /// Like fields are added straight under the MenuItem element in SeqNum order, one
        /// AlternateKeyLike element each, with no wrapper element.
        /// </summary>
        void addAlternateKeyLike(XElement menuItemElement, string likeID, string menuItem)
        {
            var alternateKeyLikeFields = from alternateKey in adapter.ContextMenuDataData.AlternateKeyLike.Rows.Cast<ContextMenuDataDataSet.AlternateKeyLikeRow>()
                                   where alternateKey.LikeID == likeID && alternateKey.ContextMenuID == menuItem
                                         orderby alternateKey.SeqNum                                         
                                   select alternateKey;

            if (alternateKeyLikeFields.Count() > 0)
            {
                foreach (ContextMenuDataDataSet.AlternateKeyLikeRow likeRow in alternateKeyLikeFields)
                {
                    XElement alternateKeyLikeElement = new XElement("AlternateKeyLike", likeRow.LikeField);
                    menuItemElement.Add(alternateKeyLikeElement);
                }               
            }
        }
        /// <summary>
        /// The LaunchOptions wrapper is added only when rows match. Each row becomes a CalledFrom
        /// element holding the caller name and three flags, then a ContextValue only when the row's
        /// value is not empty, then the alternate keys stored for that same caller.
        /// </summary>
        void addLaunchOption(XElement menuItemElement, string likeID, string menuItem)
        {
            var launchOptionList = from contextMenu in adapter.ContextMenuDataData.LaunchOption.Rows.Cast<ContextMenuDataDataSet.LaunchOptionRow>()
                                   where contextMenu.LikeID == likeID && contextMenu.ContextMenuID == menuItem
                                   orderby contextMenu.SeqNum 
                                   select contextMenu;

            if (launchOptionList.Count() > 0)
            {
                XElement launchOptionElement = new XElement("LaunchOptions");
                foreach (ContextMenuDataDataSet.LaunchOptionRow launchRow in launchOptionList)
                {
                    XElement launchCalledFromElement = new XElement("CalledFrom");
                    launchCalledFromElement.Add(new XElement("CallerName", launchRow.CalledFrom));
                    launchCalledFromElement.Add(new XElement("LaunchModal", launchRow.LaunchModal));
                    launchCalledFromElement.Add(new XElement("EpiReadOnly", launchRow.EpiReadOnly));
                    launchCalledFromElement.Add(new XElement("SuppressPublisher", launchRow.SuppressPublisher));
                    if (!String.IsNullOrEmpty(launchRow.ContextValue))
                    {
                        addContextValue(launchCalledFromElement, launchRow.ContextValue);
                    }
                    addAlternateKey(launchCalledFromElement, likeID, menuItem, launchRow.CalledFrom);
                    launchOptionElement.Add(launchCalledFromElement);
                }
                menuItemElement.Add(launchOptionElement);
            }
        }
        /// <summary>
        /// Adds one WhereClauseBinding per matching binding row, in table order, with its four
        /// values followed by its tokens. Tokens must match all four keys, including this binding's
        /// CurrentBinding, and are written in SeqNum order. When nothing matches, the CalledFrom
        /// element keeps only its CallerName.
        /// </summary>
        void addWhereClauseBinding(XElement searchCalledFromElement, string likeID, string menuItem, string calledFrom)
        {
            var whereClauseBindings = from whereClauseBinding in adapter.ContextMenuDataData.WhereClauseBinding.Rows.Cast<ContextMenuDataDataSet.WhereClauseBindingRow>()
                                   where whereClauseBinding.LikeID == likeID && whereClauseBinding.ContextMenuID == menuItem && whereClauseBinding.CalledFrom == calledFrom
                                   select whereClauseBinding;

            foreach (ContextMenuDataDataSet.WhereClauseBindingRow wcBindingRow in whereClauseBindings)
            {
                XElement whereClauseBindingElement = new XElement("WhereClauseBinding");
                whereClauseBindingElement.Add(new XElement("CurrentBinding", wcBindingRow.CurrentBinding));
                whereClauseBindingElement.Add(new XElement("SearchTable", wcBindingRow.SearchTable));
                whereClauseBindingElement.Add(new XElement("SearchTitle", wcBindingRow.SearchTitle));
                whereClauseBindingElement.Add(new XElement("WhereClauseString", wcBindingRow.WhereClauseString));

                var whereClauseBindingTokens = from whereClauseToken in adapter.ContextMenuDataData.WhereClauseToken.Rows.Cast<ContextMenuDataDataSet.WhereClauseTokenRow>()
                                      where whereClauseToken.LikeID == likeID && whereClauseToken.ContextMenuID == menuItem && whereClauseToken.CalledFrom == calledFrom && whereClauseToken.CurrentBinding == wcBindingRow.CurrentBinding
                                      orderby whereClauseToken.SeqNum
                                            select whereClauseToken;
                foreach (ContextMenuDataDataSet.WhereClauseTokenRow wcBindingTokenRow in whereClauseBindingTokens)
                {
                    whereClauseBindingElement.Add(new XElement("WhereClauseBindingToken", wcBindingTokenRow.BindingToken));
                }
                searchCalledFromElement.Add(whereClauseBindingElement);
            }
        }
        /// <summary>
        /// Adds one AlternateKey per row matching the LikeID, menu item and caller, in SeqNum
        /// order. Each holds its CurrentBinding, its bindings in SeqNum order, and then an optional
        /// ContextValue.
        /// </summary>
        void addAlternateKey(XElement launchOptElement, string likeID, string menuItem, string calledFrom)
        {
            var alternateKeyElements = from alternateKey in adapter.ContextMenuDataData.AlternateKey.Rows.Cast<ContextMenuDataDataSet.AlternateKeyRow>()
                                       where alternateKey.LikeID == likeID && alternateKey.ContextMenuID == menuItem && alternateKey.CalledFrom == calledFrom
                                       orderby alternateKey.SeqNum
                                       select alternateKey;
            foreach(ContextMenuDataDataSet.AlternateKeyRow aKeyRow in alternateKeyElements)
            {
                XElement alternateKeyElement = new XElement("AlternateKey");
                // A CurrentBinding of "<ALL>" in any casing is left out of the element, but the
                // binding lookup below still matches on that stored literal, so its
                // AlternateKeyBinding children are written as usual.
                if (!aKeyRow.CurrentBinding.Equals("<ALL>", StringComparison.OrdinalIgnoreCase))
                {
                    alternateKeyElement.Add(new XElement("CurrentBinding", aKeyRow.CurrentBinding));
                }
                var alternateKeyBindings = from alternateKeyBinding in adapter.ContextMenuDataData.AlternateKeyBinding.Rows.Cast<ContextMenuDataDataSet.AlternateKeyBindingRow>()
                                           where alternateKeyBinding.LikeID == likeID && alternateKeyBinding.ContextMenuID == menuItem && alternateKeyBinding.CalledFrom == calledFrom && alternateKeyBinding.CurrentBinding == aKeyRow.CurrentBinding
                                            orderby alternateKeyBinding.SeqNum
                                           select alternateKeyBinding;
                foreach (ContextMenuDataDataSet.AlternateKeyBindingRow aKBindingRow in alternateKeyBindings)
                {
                    alternateKeyElement.Add(new XElement("AlternateKeyBinding", aKBindingRow.AlternateKeyBinding));
                }

                if (!String.IsNullOrEmpty(aKeyRow.ContextValue))
                {
                    addContextValue(alternateKeyElement, aKeyRow.ContextValue);
                }
                launchOptElement.Add(alternateKeyElement);
            }  

        }
        /// <summary>
        /// Re-parses a stored ContextValue XML string and rebuilds it as XElements. The text must
        /// have a ContextValue root with SubstitutionTokens and OperationDirectives children; if
        /// any of these is missing, SelectSingleNode returns null and the next member access
        /// throws. LoadXml throws an XmlException on text that is not well-formed.
        /// </summary>
        void  addContextValue(XElement parentElement, string contextValue)
        {
            //There will almost always only be one context value, because the epi context value system
            //cannot handle N number of context value element pairs.  I added this plural version
            //just to be safe
            XElement wholeContextValueElement = new XElement("ContextValue");
            XElement tokenElement = new XElement("SubstitutionTokens");
            XmlDocument xmlContextValueDoc = new XmlDocument();
            xmlContextValueDoc.LoadXml(contextValue);
            XmlNode rootNode = xmlContextValueDoc.SelectSingleNode("ContextValue");
            XmlNode operationDirectives = rootNode.SelectSingleNode("OperationDirectives");
            foreach (XmlNode tokenNode in rootNode.SelectSingleNode("SubstitutionTokens").ChildNodes)
            {
                // Each token keeps its element name, but only its first attribute survives, and it
                // is stored as text rather than as an attribute, e.g. <Part key="PartNum"/>
                // becomes a Part element whose text is key="PartNum"; later attributes and any
                // child content are dropped.
                XElement tokenValue = new XElement(tokenNode.Name);                   
                if (tokenNode.Attributes.Count > 0)
                {
                    tokenValue.Add(tokenNode.Attributes[0].Name + "=\"" + tokenNode.Attributes[0].Value + "\"");
                }
                tokenElement.Add(tokenValue);
            }
            wholeContextValueElement.Add(tokenElement);
            // Only the inner text of OperationDirectives is kept, so any markup nested inside it
            // is flattened to plain text.
            wholeContextValueElement.Add(new XElement("OperationDirectives", operationDirectives.InnerText));
            parentElement.Add(wholeContextValueElement);
        }
        /// <summary>
        /// Loads every XXXDef row whose key1 is 'CustomContextMenu', converts each row's Content
        /// into a ContextMenuDataSet, and imports it through UpdateDB. Each row therefore gets its
        /// own newly connected adapter and its own search before its rows are copied.
        /// </summary>
        public void LoadCustomData()
        {
            GenXDataAdapter gAdapter = new GenXDataAdapter(this);
            gAdapter.BOConnect();
            Hashtable ht = new Hashtable();
            ht.Add("XXXDef", "key1 = 'CustomContextMenu'");
            SearchOptions xsO = SearchOptions.CreateRuntimeSearch(ht, DataSetMode.MultiDataSetRow);
            gAdapter.InvokeSearch(xsO);
            foreach (GenXDataDataSet.XXXDefRow row in gAdapter.GenXDataData.XXXDef)
            {
                // If CustomContextData returns null, UpdateDB falls back to reading the fixed XML
                // file instead of this row's content.
                ContextMenuDataSet ds = contextMenuAdapter.CustomContextData(row.Content);
                // The match on "Personalization" is exact and case-sensitive; every other
                // TypeCode, including an empty one, takes the second context type code.
                if (row.TypeCode == "Personalization")
                    UpdateDB(ds, "75Pers03");
                else
                    UpdateDB(ds, "65Custom01");
            }
        }
    }
}
