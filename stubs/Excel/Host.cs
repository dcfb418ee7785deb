// Stand-in for Excel, the host program that loads the add-in; Excel is not on these machines.
// It opens the workbooks named on its command line, loads the add-in in a domain of its own whose
// configuration file is AldaVio.dll.config, shows one button per ribbon button and calls the
// ribbon's callbacks by name, as Office does, and lists the open workbooks.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using Excel = Microsoft.Office.Interop.Excel;
using Office = Microsoft.Office.Core;

namespace ExcelHost
{
    public static class Host
    {
        [STAThread]
        public static void Main(string[] args)
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            AppDomainSetup setup = new AppDomainSetup();
            setup.ApplicationBase = folder;
            setup.ConfigurationFile = Path.Combine(folder, "AldaVio.dll.config");
            AppDomain domain = AppDomain.CreateDomain("AldaVio", null, setup);
            domain.SetData("workbooks", args);
            domain.DoCallBack(Run);
        }

        // Runs in the add-in's domain, window included, so that nothing crosses domains.
        private static void Run()
        {
            Excel.Application application = new Excel.Application();
            foreach (string workbook in (string[])AppDomain.CurrentDomain.GetData("workbooks"))
            {
                application.Workbooks.Open(workbook, null, null, null, null, null, null, null,
                    null, null, null, null, null, null, null);
            }

            AldaVio.ThisAddIn addIn = new AldaVio.ThisAddIn(application);
            Office.IRibbonExtensibility ribbon = addIn.CreateRibbonExtensibilityObject();
            XElement customUI = XElement.Parse(ribbon.GetCustomUI("Microsoft.Excel.Workbook"));

            Form window = new Form();
            window.Text = "Excel";
            window.ClientSize = new System.Drawing.Size(640, 320);
            ListBox workbooks = new ListBox();
            workbooks.Dock = DockStyle.Fill;
            FlowLayoutPanel buttons = new FlowLayoutPanel();
            buttons.Dock = DockStyle.Top;
            buttons.Height = 40;
            window.Controls.Add(workbooks);
            window.Controls.Add(buttons);

            Action listWorkbooks = delegate
            {
                workbooks.Items.Clear();
                foreach (Excel.Workbook workbook in application.Workbooks)
                    workbooks.Items.Add(workbook.FullName);
            };

            foreach (XElement element in customUI.Descendants().Where(e => e.Name.LocalName == "button"))
            {
                Button button = new Button();
                button.Text = (string)element.Attribute("label");
                button.AutoSize = true;
                string onAction = (string)element.Attribute("onAction");
                button.Click += delegate
                {
                    Callback(ribbon, onAction, new RibbonControl());
                    listWorkbooks();
                };
                buttons.Controls.Add(button);
            }

            string onLoad = (string)customUI.Attribute("onLoad");
            if (onLoad != null)
                Callback(ribbon, onLoad, new RibbonUI());
            listWorkbooks();
            Application.Run(window);
        }

        // Calls a ribbon callback by its name in the XML, as Office does through COM.
        private static void Callback(object ribbon, string name, object argument)
        {
            try
            {
                ribbon.GetType().GetMethod(name).Invoke(ribbon, new object[] { argument });
            }
            catch (TargetInvocationException ex)
            {
                MessageBox.Show(ex.InnerException.Message, "Add-in error");
            }
        }
    }

    // The ribbon as the host hands it to the onLoad callback
    class RibbonUI : Office.IRibbonUI
    {
    }

    // The control whose callback is called
    class RibbonControl : Office.IRibbonControl
    {
    }
}
