/*
 * Checks the export buttons after each test has stored the shipped system context menus under code
 * A and searched them into the grid. Create XML writes the loaded tables as one XML file, and
 * Compare XML writes two files for the LikeID typed in txtLikeID. Each test reads the written
 * files back with LINQ to XML. Message boxes the buttons show are closed by Answering, which also
 * returns their captions.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Ice.BO;
using Xunit;

namespace ContextMenuDataEntry.Tests
{
    public class ExportTest : ScreenTest
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts from a fresh temporary
        /// folder with this import already done.
        /// </summary>
        public ExportTest()
        {
            Import("A");
            form.btnSearch.PerformClick();
        }

        [Fact]
        public void CreateXMLWritesTheLoadedTablesInTheContextMenuFormat()
        {
            form.txtFileName.Text = "out.xml";
            // Exactly one message box is expected for a successful export.
            Assert.Single(Answering(() => form.btnCreateXML.PerformClick()));
            XElement root = XDocument.Load("out.xml").Root;
            Assert.Equal("ContextMenuing", root.Name);
            // The root holds one child element for each loaded LikeID, in grid order; Version,
            // which the dataset file also holds, is not among them.
            Assert.Equal(new[] { "CustID", "PartNum" }, root.Elements().Select(like => like.Name.LocalName));
            XElement customer = root.Element("CustID");
            Assert.Equal(new[] { "Open Customer", "Customer Tracker" }, customer.Elements("MenuItem").Select(item => (string)item.Element("Name")));
            // The Validation children hold the adapter name and then its method, so joining their
            // values gives "CustomerAdapter GetByCustID".
            Assert.Equal("CustomerAdapter GetByCustID", string.Join(" ", customer.Element("Validation").Elements().Select(e => e.Value)));
            XElement open = customer.Element("MenuItem");
            Assert.Equal(new[] { "CustNum", "CustID" }, open.Elements("AlternateKeyLike").Select(e => e.Value));
            XElement where = open.Element("SearchOptions").Element("CalledFrom").Element("WhereClauseBinding");
            Assert.Equal(new[] { "OrderHed.CustNum", "OrderHed.Company" }, where.Elements("WhereClauseBindingToken").Select(e => e.Value));
            XElement launch = open.Element("LaunchOptions").Element("CalledFrom");
            Assert.Equal("true", (string)launch.Element("EpiReadOnly"));
            Assert.Equal("value=\"Customer.CustID\"", (string)launch.Element("ContextValue").Element("SubstitutionTokens").Element("CustID"));
            Assert.Equal("GetByID", (string)launch.Element("ContextValue").Element("OperationDirectives"));
            // The first alternate key has no CurrentBinding element, while the last one keeps its
            // OrderHed.CustNum binding.
            XElement all = launch.Elements("AlternateKey").First();
            Assert.Null(all.Element("CurrentBinding"));
            Assert.Equal(new[] { "Customer.CustNum", "Customer.Company" }, all.Elements("AlternateKeyBinding").Select(e => e.Value));
            Assert.Equal("OrderHed.CustNum", (string)launch.Elements("AlternateKey").Last().Element("CurrentBinding"));
            // A menu item with no search or launch rows gets neither element.
            XElement tracker = customer.Elements("MenuItem").Last();
            Assert.Null(tracker.Element("SearchOptions"));
            Assert.Null(tracker.Element("LaunchOptions"));
        }

        [Fact]
        public void CreateXMLWithNoFileNameWritesTheDefaultFile()
        {
            // txtFileName is left empty, so the file is written as ContextMenuData.xml in Folder.
            Answering(() => form.btnCreateXML.PerformClick());
            Assert.True(File.Exists(Folder + "ContextMenuData.xml"));
        }

        [Fact]
        public void CompareXMLWritesTheLoadedAndTheSystemsLikeID()
        {
            form.txtLikeID.Text = "CustID";
            Answering(() => form.btnCompareXML.PerformClick());
            // In the New file the LikeID is a child of the root, while in the Org file the LikeID
            // is the root itself.
            Assert.Equal("CustID", XDocument.Load(Folder + "CustIDNew.xml").Root.Elements().First().Name);
            Assert.Equal("CustID", XDocument.Load(Folder + "CustIDOrg.xml").Root.Name);
        }

        [Fact]
        public void CompareXMLOfAnUnknownLikeIDWritesNoOrgFile()
        {
            form.txtLikeID.Text = "JobNum";
            // The click throws XmlException for a LikeID the system doesn't have, after the New
            // file is written and before any Org file exists.
            Answering(() => Assert.Throws<XmlException>(() => form.btnCompareXML.PerformClick()));
            Assert.True(File.Exists(Folder + "JobNumNew.xml"));
            Assert.False(File.Exists(Folder + "JobNumOrg.xml"));
        }

        [Fact]
        public void CreateXMLFailsOnAContextValueWithoutOperationDirectives()
        {
            ContextMenuDataSet ds = new ContextMenuDataSet();
            ds.ContextMenuTable.Rows.Add("B");
            ds.ContextMenuItem.Rows.Add("B", "m1");
            // The values are positional, in the column order of the table. The ContextValue XML
            // has SubstitutionTokens but no OperationDirectives element.
            ds.LaunchOptions.Rows.Add("B", "m1", "c1", true, true, true, "<ContextValue><SubstitutionTokens /></ContextValue>");
            trans.UpdateDB(ds, "A");
            form.btnSearch.PerformClick();
            // The export is called on the transaction directly rather than through the button.
            Assert.Throws<NullReferenceException>(() => trans.CreateXMLFile("out.xml"));
        }
    }
}
