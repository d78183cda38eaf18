// Stand-in for the host ERP client's start, which is part of the host program: it launches the
// screen as the client would, and shows an exception that a job throws in a message box.
namespace Ice.Lib.Framework
{
    using System;
    using System.Windows.Forms;

    static class Start
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            Application.ThreadException += (sender, e) => MessageBox.Show(e.Exception.Message, "Context Menu Data Entry");
            Application.Run(new Ice.Lib.App.Launch().Startup());
        }
    }
}
