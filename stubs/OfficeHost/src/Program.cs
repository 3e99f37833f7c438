// Stand-in for the Office application (PowerPoint, Word or Outlook) that loads the add-in: it creates the stand-in
// application with one empty document, starts the add-in's start class, shows its ribbon and the document in a
// window, and shuts the add-in down when the window closes. It does the host's part and no more.
using System;
using System.Linq;
using DormeRia.PowerBI.Addins;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;
using Word = Microsoft.Office.Interop.Word;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace OfficeHost
{
    static class Program
    {
        /// <summary>
        /// The add-in reads its settings from this program's configuration file, OfficeHost.exe.config, built from
        /// the add-in's App.config.
        /// </summary>
        [STAThread]
        static int Main(string[] args)
        {
            var host = args.FirstOrDefault();
            var application = host == "powerpoint" ? new PowerPoint.Application()
                : host == "word" ? new Word.Application()
                : host == "outlook" ? (object)new Outlook.Application() : null;

            if (application == null)
            {
                Console.Error.WriteLine("Usage: mono OfficeHost.exe powerpoint|word|outlook");
                return 1;
            }

            System.Windows.Forms.Application.EnableVisualStyles();

            var addIn = new ThisAddIn();
            var ribbon = addIn.Start(application);

            System.Windows.Forms.Application.Run(new HostWindow(host, application, ribbon));

            addIn.Stop();

            return 0;
        }
    }
}
