using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Erp.UI.App.ContextMenuDataEntry;
using Ice.BO;
using Ice.Lib.App;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ContextMenuDataEntry.Tests
{
    /// <summary>
    /// Starts the screen as the host does, in a temporary current directory that holds a copy of
    /// the stand-in server's shipped data.
    /// </summary>
    public abstract class ScreenTest : IDisposable
    {
        protected const string Folder = @"C:\_projects\ContextMenuData\";
        readonly string previous = Directory.GetCurrentDirectory();
        protected readonly string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        protected ContextMenuDataEntryForm form;
        protected Transaction trans;

        protected ScreenTest()
        {
            Directory.CreateDirectory(Path.Combine(dir, "Server"));
            foreach (string file in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Server")))
                File.Copy(file, Path.Combine(dir, "Server", Path.GetFileName(file)));
            Directory.SetCurrentDirectory(dir);
            Restart();
        }

        /// <summary>Closes the screen, if open, and starts it again.</summary>
        protected void Restart()
        {
            if (form != null)
                form.Close();
            form = (ContextMenuDataEntryForm)new Launch().Startup();
            trans = (Transaction)form.transaction;
            form.Show();
        }

        public void Dispose()
        {
            form.Close();
            Directory.SetCurrentDirectory(previous);
            Directory.Delete(dir, true);
        }

        /// <summary>The data of the screen's own adapter, which the grid shows.</summary>
        protected ContextMenuDataDataSet Loaded
        {
            get { return (ContextMenuDataDataSet)trans.EpiDataViews["ContextMenu"].dataView.Table.DataSet; }
        }

        protected DataView Grid
        {
            get { return (DataView)form.grid.DataSource; }
        }

        protected string[] GridLikeIDs
        {
            get { return Grid.Cast<DataRowView>().Select(row => row["ContextTypeCode"] + " " + row["LikeID"]).ToArray(); }
        }

        /// <summary>Makes the grid's row of that LikeID the current row, on this screen or the one named.</summary>
        protected DataRow Select(string likeID, ContextMenuDataEntryForm screen = null)
        {
            screen = screen ?? form;
            DataView grid = (DataView)screen.grid.DataSource;
            BindingManagerBase position = screen.BindingContext[grid];
            position.Position = grid.Cast<DataRowView>().ToList().FindIndex(row => (string)row["LikeID"] == likeID);
            return ((DataRowView)position.Current).Row;
        }

        protected void Tool(string name)
        {
            form.toolbar.Items[name].PerformClick();
        }

        /// <summary>Imports the shipped system context menus under the code, as a user does with Create DS and Update DB.</summary>
        protected void Import(string contextTypeCode)
        {
            form.btnCreateDS.PerformClick();
            form.txtContextTypeCode.Text = contextTypeCode;
            form.btnUpdateDB.PerformClick();
        }

        /// <summary>Runs the job and answers each message box that it shows; returns their captions.</summary>
        protected static List<string> Answering(Action job)
        {
            List<string> captions = new List<string>();
            using (Timer timer = new Timer { Interval = 100 })
            {
                timer.Tick += delegate
                {
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        captions.Add(box.Text);
                        box.Close();
                    }
                };
                timer.Start();
                job();
            }
            return captions;
        }
    }
}
