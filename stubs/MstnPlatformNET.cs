// Stand-in for MicroStation's Bentley.MstnPlatformNET, written from the ScaleModels add-in's calls.
using System;
using System.Windows.Forms;
using Bentley.DgnPlatformNET;

namespace Bentley.MstnPlatformNET
{
    [AttributeUsage(AttributeTargets.Class)]
    public class AddInAttribute : Attribute
    {
        public string MdlTaskID { get; set; }
    }

    public abstract class AddIn
    {
        public delegate void ReloadEventHandler(AddIn sender, ReloadEventArgs eventArgs);
        public delegate void UnloadedEventHandler(AddIn sender, UnloadedEventArgs eventArgs);
        public class ReloadEventArgs : EventArgs { }
        public class UnloadedEventArgs : EventArgs { }
        public class UnloadingEventArgs : EventArgs { }

        /// <summary>
        /// This stub never raises these events or calls OnUnloading, whereas MicroStation raises
        /// them when it reloads or unloads an add-in.
        /// </summary>
        public event ReloadEventHandler ReloadEvent;
        public event UnloadedEventHandler UnloadedEvent;

        protected AddIn(IntPtr mdlDesc) { }

        protected abstract int Run(string[] commandLine);

        internal int Load(string[] commandLine) { return Run(commandLine); }

        protected virtual void OnUnloading(UnloadingEventArgs eventArgs) { }
    }

    public class Session
    {
        public static Session Instance { get; } = new Session();

        public DgnFile ActiveDgnFile { get; set; }
        public DgnModel ActiveDgnModel { get; set; }

        public DgnFile GetActiveDgnFile() { return ActiveDgnFile; }
        public DgnModel GetActiveDgnModel() { return ActiveDgnModel; }
    }
}

namespace Bentley.MstnPlatformNET.WinForms
{
    public class Adapter : Form
    {
        // Here attaching only makes the host's main window, where there is one, the owner of the form.
        public void AttachAsTopLevelForm(AddIn addIn, bool docked)
        {
            Owner = MicroStation.Host.MainWindow;
        }
    }
}
