// Stand-in for the MicroStation host program: builds the active design file from its arguments
// (add-in path, then models as name:resolution:storage unit, the first one active), loads the add-in
// and routes the key-ins typed in its main window through the add-in's commands.xml.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using Bentley.DgnPlatformNET;
using Bentley.MstnPlatformNET;

namespace MicroStation
{
    public static class Host
    {
        internal static Form MainWindow;
        private static Dictionary<string, MethodInfo> _keyinHandlers;

        [STAThread]
        public static void Main(string[] args)
        {
            DgnFile file = new DgnFile();
            foreach (string model in args.Skip(1))
            {
                string[] parts = model.Split(':');
                file.Models.Add(new DgnModel(parts[0], double.Parse(parts[1], CultureInfo.InvariantCulture), parts[2]));
            }
            Session.Instance.ActiveDgnFile = file;
            Session.Instance.ActiveDgnModel = file.Models.FirstOrDefault();
            LoadAddIn(args[0]);

            TextBox keyin = new TextBox { Dock = DockStyle.Top };
            Label message = new Label { Dock = DockStyle.Fill };
            MainWindow = new Form { Text = "MicroStation", Width = 500, Height = 120 };
            MainWindow.Controls.Add(message);
            MainWindow.Controls.Add(keyin);
            keyin.KeyDown += (sender, e) =>
            {
                if (e.KeyCode != Keys.Enter)
                    return;
                message.Text = Keyin(keyin.Text) ? "" : "Unknown key-in: " + keyin.Text;
                keyin.Clear();
            };
            Application.Run(MainWindow);
        }

        // Creates the add-in class through its private (IntPtr) constructor, runs it and reads its key-in table.
        public static void LoadAddIn(string path)
        {
            Assembly assembly = Assembly.LoadFrom(path);
            Type addInType = assembly.GetTypes().First(t => t.IsDefined(typeof(AddInAttribute)));
            // The add-in gets IntPtr.Zero as its descriptor here, where MicroStation passes a real
            // one.
            AddIn addIn = (AddIn)Activator.CreateInstance(addInType, BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { IntPtr.Zero }, null);
            addIn.Load(new string[0]);

            _keyinHandlers = new Dictionary<string, MethodInfo>();
            foreach (XElement handler in XDocument.Load(assembly.GetManifestResourceStream("commands.xml")).Descendants().Where(e => e.Name.LocalName == "KeyinHandler"))
            {
                string function = (string)handler.Attribute("Function");
                int dot = function.LastIndexOf('.');
                _keyinHandlers[((string)handler.Attribute("Keyin")).ToUpperInvariant()] = assembly.GetType(function.Substring(0, dot))
                    .GetMethod(function.Substring(dot + 1), BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            }
        }

        // Calls the handler of the key-in, in any case, with the rest of the line; false where the table has no such key-in.
        public static bool Keyin(string line)
        {
            string text = line.Trim();
            string upper = text.ToUpperInvariant();
            foreach (KeyValuePair<string, MethodInfo> handler in _keyinHandlers)
            {
                if (upper == handler.Key || upper.StartsWith(handler.Key + " "))
                {
                    handler.Value.Invoke(null, new object[] { text.Substring(handler.Key.Length).Trim() });
                    return true;
                }
            }
            return false;
        }
    }
}
