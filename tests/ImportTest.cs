/*
 * Checks the import path. Create DS writes the shipped system context menus to dsContextData.xml
 * in Folder. Update DB stores that file under the code typed in txtContextTypeCode, Load Custom
 * Data stores the custom menus, and a search reads the store back into the grid. The tests cover
 * how child rows are numbered, a LikeID that is already stored under the same code, and a missing
 * dataset file.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using Ice.BO;
using Xunit;

namespace ContextMenuDataEntry.Tests
{
    public class ImportTest : ScreenTest
    {
        [Fact]
        public void CreateDSWritesEveryTableOfTheSystemsContextMenus()
        {
            form.btnCreateDS.PerformClick();
            ContextMenuDataSet ds = new ContextMenuDataSet();
            ds.ReadXml(Folder + "dsContextData.xml");
            // Every table must have rows, so the shipped data exercises each table of the dataset.
            Assert.All(ds.Tables.Cast<DataTable>(), table => Assert.NotEmpty(table.Rows));
            Assert.Equal(new[] { "Version", "CustID", "PartNum" }, ds.ContextMenuTable.Select(row => row.LikeID));
        }

        [Fact]
        public void UpdateDBStoresTheDatasetFileUnderTheCode()
        {
            Import("A");
            form.btnSearch.PerformClick();
            Assert.Equal(new[] { "A CustID", "A PartNum" }, GridLikeIDs);
            // MenuOrder restarts for each LikeID: CustID has two items and PartNum one, giving 1,
            // 2, 1.
            Assert.Equal(new[] { 1, 2, 1 }, Loaded.ContextMenuItem.Select(item => item.MenuOrder));
            // The column is compared with the empty string, so the stored value is "" and not
            // DBNull.
            Assert.All(Loaded.ContextMenuItem, item => Assert.Equal("", item["QSBaseDefault"]));
            Assert.Equal(new[] { "<ALL>", "<ALL>", "OrderHed.CustNum" }, Loaded.AlternateKeyBinding.Select(row => row.CurrentBinding));
        }

        [Fact]
        public void LoadCustomDataStoresEachCustomContextMenuUnderItsTypesCode()
        {
            form.btnLoadCustomData.PerformClick();
            form.btnSearch.PerformClick();
            // Each custom menu keeps its own type code, and the grid lists 65Custom01 before
            // 75Pers03.
            Assert.Equal(new[] { "65Custom01 PartNum", "75Pers03 CustID" }, GridLikeIDs);
            Assert.Equal(new[] { "75Pers03 My Customer", "65Custom01 Part Where Used" },
                Loaded.ContextMenuItem.Select(item => item.ContextTypeCode + " " + item.ContextMenuText));
        }

        [Fact]
        public void UpdateDBNumbersItemsAndOptionsInRunsOfTheirKeys()
        {
            ContextMenuDataSet ds = new ContextMenuDataSet();
            Add(ds.ContextMenuTable, "LikeID", "A", "B");
            Add(ds.ContextMenuItem, "LikeID MenuItemName", "A m1", "A m2", "B m1", "A m3");
            Add(ds.LaunchOptions, "LikeID MenuItemName CalledFrom LaunchModal EpiReadOnly SuppressPublisher",
                "A m1 c1 true true true", "A m1 c2 true true true", "A m2 c1 true true true");
            Add(ds.AlternateKey, "LikeID MenuItemName CalledFrom CurrentBinding", "A m1 c1 k1", "A m1 c1 k2", "A m1 c2 k1");
            Add(ds.AlternateKeyBinding, "LikeID MenuItemName CalledFrom CurrentBinding AlternateKeyBinding", "A m2 c1 k1 b1", "A m2 c1 k1 b2");
            Add(ds.WhereClauseTokens, "LikeID MenuItemName CalledFrom CurrentBinding BindingToken", "A m1 c1 w1 t1", "A m1 c1 w1 t2", "A m1 c2 w1 t1");
            Add(ds.AlternateKeyLike, "LikeID MenuItemName LikeField", "B m1 f1", "B m1 f2", "A m1 f1");
            trans.UpdateDB(ds, "N");
            form.btnSearch.PerformClick();
            // Numbering counts consecutive rows with the same key, not all rows of a key: items A
            // m1, A m2, B m1, A m3 get 1, 2, 1, 1, so A m3 restarts at 1 after B rather than
            // taking 3.
            Assert.Equal(new[] { 1, 2, 1, 1 }, Loaded.ContextMenuItem.Select(row => row.MenuOrder));
            // Launch options run on LikeID and MenuItemName: A m1 c1 and A m1 c2 get 1 and 2, and
            // A m2 c1 gets 1.
            Assert.Equal(new[] { 1, 2, 1 }, Loaded.LaunchOption.Select(row => row.SeqNum));
            // Alternate keys run on LikeID, MenuItemName and CalledFrom: the two c1 keys get 1 and
            // 2, and the c2 key gets 1.
            Assert.Equal(new[] { 1, 2, 1 }, Loaded.AlternateKey.Select(row => row.SeqNum));
            Assert.Equal(new[] { 1, 2 }, Loaded.AlternateKeyBinding.Select(row => row.SeqNum));
            Assert.Equal(new[] { 1, 2, 1 }, Loaded.WhereClauseToken.Select(row => row.SeqNum));
            // B m1 f1 and B m1 f2 get 1 and 2; A m1 f1 starts a new run at 1.
            Assert.Equal(new[] { 1, 2, 1 }, Loaded.AlternateKeyLike.Select(row => row.SeqNum));
        }

        [Fact]
        public void UpdateDBRefusesALikeIDStoredUnderTheCodeAndKeepsTheRowsSavedBeforeIt()
        {
            form.btnLoadCustomData.PerformClick();
            // The shipped PartNum clashes with the custom PartNum already stored under 65Custom01.
            Assert.Throws<ConstraintException>(() => Import("65Custom01"));
            form.btnSearch.PerformClick();
            // The CustID row written before the clash stays in the store, yet the items below show
            // that none of the shipped menu items were added.
            Assert.Equal(new[] { "65Custom01 CustID", "65Custom01 PartNum", "75Pers03 CustID" }, GridLikeIDs);
            Assert.Equal(new[] { "75Pers03 My Customer", "65Custom01 Part Where Used" },
                Loaded.ContextMenuItem.Select(item => item.ContextTypeCode + " " + item.ContextMenuText));
        }

        [Fact]
        public void UpdateDBWithoutTheDatasetFileFailsAndLeavesTheStoreUntouched()
        {
            form.txtContextTypeCode.Text = "A";
            // Create DS was never run, so no dataset file exists; ThrowsAny also accepts
            // subclasses such as FileNotFoundException.
            Assert.ThrowsAny<IOException>(() => form.btnUpdateDB.PerformClick());
            Assert.False(File.Exists(Path.Combine("Server", "ContextMenuData.xml")));
        }

        /// <summary>Adds a row for each string of values, the values and the column names split at spaces.</summary>
        static void Add(DataTable table, string columns, params string[] rows)
        {
            // Zip pairs each column name with the value at the same place and stops at the shorter
            // list. "A m1" against "LikeID MenuItemName" sets both columns, and any column without
            // a value keeps its default.
            foreach (string row in rows)
                table.Rows.Add(columns.Split(' ').Zip(row.Split(' '), Tuple.Create)
                    .Aggregate(table.NewRow(), (added, value) => { added[value.Item1] = value.Item2; return added; }));
        }
    }
}
