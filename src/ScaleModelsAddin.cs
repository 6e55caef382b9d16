/*
 * Defines the MicroStation add-in that the scaling tools run under. The host creates it through
 * the private constructor, which publishes the instance in a static field, and then calls Run,
 * which hooks the reload and unload events and records the assembly's folder. Static fields hold
 * state shared with other classes, such as the open form, and two helpers return the session's
 * active file and model.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using System.Linq;

using Bentley.MstnPlatformNET;
using Bentley.DgnPlatformNET;
using Bentley.DgnPlatformNET.DgnEC;
using Bentley.DgnPlatformNET.Elements;
using System.IO;

namespace ORD.Utilities
{
    [Bentley.MstnPlatformNET.AddIn(MdlTaskID = "ScaleModels")]
    public class ScaleModelsAddIn : Bentley.MstnPlatformNET.AddIn
    {
        /// <summary>
        /// Assigned in the constructor; other classes read it to reach the running add-in.
        /// </summary>
        public static Bentley.MstnPlatformNET.AddIn Addin = null;
        public static List<Element> BoundaryElements = null;
        public static ScaleModelsForm ActiveForm = null;
        public static string AppPath = "";


        private ScaleModelsAddIn(System.IntPtr mdlDesc)
            : base(mdlDesc)
        {
            Addin = this;
        }


        protected override int Run(String[] commandLine)
        {
            this.ReloadEvent += new Bentley.MstnPlatformNET.AddIn.ReloadEventHandler(ScaleModels_ReloadEvent);
            this.UnloadedEvent += new Bentley.MstnPlatformNET.AddIn.UnloadedEventHandler(ScaleModels_UnloadedEvent);


            // AppPath stays empty until Run executes.
            SetAppPath();

            return 0;
        }

        private void ScaleModels_ReloadEvent(AddIn sender, AddIn.ReloadEventArgs eventArgs)
        {
        }

        private void ScaleModels_UnloadedEvent(AddIn sender, AddIn.UnloadedEventArgs eventArgs)
        {
        }

        public static Bentley.DgnPlatformNET.DgnFile GetActiveDgnFile()
        {
            return Bentley.MstnPlatformNET.Session.Instance.GetActiveDgnFile();
        }
        public static Bentley.DgnPlatformNET.DgnModel GetActiveDgnModel()
        {
            return Bentley.MstnPlatformNET.Session.Instance.GetActiveDgnModel();
        }
        protected override void OnUnloading(AddIn.UnloadingEventArgs eventArgs)
        {
            base.OnUnloading(eventArgs);
        }

        private static void SetAppPath()
        {
            string codeBase = string.Empty;
            AssemblyName an = Assembly.GetExecutingAssembly().GetName();

            // Extracts the path from the URI
            codeBase = an.CodeBase.Substring(8);

            // For that example, AppPath becomes the folder C:/Apps.
            AppPath = Path.GetDirectoryName(codeBase);
        }

        private static System.Resources.ResourceManager resourceManager
        {
            get
            {
                return ORD.Utilities.Properties.Resources.ResourceManager;
            }
        }

    }

}
