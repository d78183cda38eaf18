/*
 * Checks that the started screen binds its grid to the registered ContextMenu view, whose table is
 * a BOTable of ContextMenu rows with LikeID read-only.
 */
using System.Data;
using Ice.BO;
using Xunit;

namespace ContextMenuDataEntry.Tests
{
    public class StartTest : ScreenTest
    {
        [Fact]
        public void StartBuildsTheScreenOnTheRegisteredContextMenuView()
        {
            DataView view = trans.EpiDataViews["ContextMenu"].dataView;
            Assert.IsType<BOTable<ContextMenuDataDataSet.ContextMenuRow>>(view.Table);
            Assert.Same(view, form.grid.DataSource);
            Assert.True(view.Table.Columns["LikeID"].ReadOnly);
        }
    }
}
