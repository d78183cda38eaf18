/*
 * Checks the search and the toolbar tools on the menus imported under code A. Tests that need to
 * show what was stored call Restart, which closes the screen and opens a new one, and then search
 * again, so the values come from the store rather than from memory. The two-screen test saves
 * different rows from two open screens and checks that both edits survive.
 */
using System.Linq;
using Erp.UI.App.ContextMenuDataEntry;
using Ice.Lib.App;
using Xunit;

namespace ContextMenuDataEntry.Tests
{
    public class RecordJobsTest : ScreenTest
    {
        public RecordJobsTest()
        {
            Import("A");
            form.btnSearch.PerformClick();
        }

        [Fact]
        public void SearchLoadsEveryStoredRowWithItsParts()
        {
            Assert.Equal(new[] { "A CustID", "A PartNum" }, GridLikeIDs);
            Assert.Equal(3, Loaded.ContextMenuItem.Rows.Count);
            // The search list has one row per LikeID, two here, while the loaded item table holds
            // all three menu items.
            Assert.Equal(2, trans.SearchResult.Rows.Count);
        }

        [Fact]
        public void NewShowsTheTransactionsMessage()
        {
            // New shows one message box captioned "Context Data".
            Assert.Equal(new[] { "Context Data" }, Answering(() => Tool("New")));
        }

        [Fact]
        public void SaveStoresAnEditedDescriptionForLaterRuns()
        {
            Select("CustID")["Description"] = "Customers";
            Tool("Save");
            Restart();
            form.btnSearch.PerformClick();
            Assert.Equal("Customers", Select("CustID")["Description"]);
        }

        [Fact]
        public void SaveStoresOnlyTheChangedRows()
        {
            // A second screen loads the same rows before either edit, so its save must not write
            // back its own copy of CustID.
            ContextMenuDataEntryForm other = (ContextMenuDataEntryForm)new Launch().Startup();
            other.Show();
            other.btnSearch.PerformClick();
            Select("CustID")["Description"] = "Customers";
            Tool("Save");
            Select("PartNum", other)["Description"] = "Parts";
            other.toolbar.Items["Save"].PerformClick();
            other.Close();
            Restart();
            form.btnSearch.PerformClick();
            Assert.Equal("Customers", Select("CustID")["Description"]);
            Assert.Equal("Parts", Select("PartNum")["Description"]);
        }

        [Fact]
        public void DeleteRemovesTheCurrentRowFromTheGridAndTheStore()
        {
            Select("PartNum");
            Tool("Delete");
            Assert.Equal(new[] { "A CustID" }, GridLikeIDs);
            Restart();
            form.btnSearch.PerformClick();
            Assert.Equal(new[] { "A CustID" }, GridLikeIDs);
        }

        [Fact]
        public void RefreshReadsTheCurrentLikeIDAgainAsStored()
        {
            Select("CustID")["Description"] = "Unsaved";
            Tool("Refresh");
            Assert.Equal(new[] { "A CustID" }, GridLikeIDs);
            // Refresh drops the unsaved edit and loads only the current LikeID, whose stored
            // Description is DBNull.
            Assert.Equal(System.DBNull.Value, Select("CustID")["Description"]);
            Assert.All(Loaded.ContextMenuItem, item => Assert.Equal("CustID", item.LikeID));
        }

        [Fact]
        public void ClearEmptiesTheGridTheLoadedDataAndTheSearchList()
        {
            Tool("Clear");
            Assert.Empty(GridLikeIDs);
            Assert.Empty(Loaded.ContextMenuItem);
            Assert.Equal(0, trans.SearchResult.Rows.Count);
        }
    }
}
