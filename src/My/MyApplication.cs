/*
 * Starts the Windows Forms program through the Visual Basic application framework. Main creates
 * MyApplication and keeps it in the static MyApp that Application returns, then Run hands control
 * to the framework. The framework calls OnCreateMainForm to take Form1.DefaultInstance as the main
 * form. The constructor allows several instances, enables visual styles, saves user settings on
 * exit and ends the program when the main form closes.
 */
namespace websocket_sharp_server.My {
    using Microsoft.VisualBasic.ApplicationServices;
    using System;
    using System.Diagnostics;
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("MyTemplate", "8.0.0.0")]
    internal partial class MyApplication : WindowsFormsApplicationBase {
        
        private static MyApplication MyApp;

        [global::System.Diagnostics.DebuggerStepThroughAttribute()]
        public MyApplication() : 
                base(Microsoft.VisualBasic.ApplicationServices.AuthenticationMode.Windows) {
            this.IsSingleInstance = false;
            this.EnableVisualStyles = true;
            this.SaveMySettingsOnExit = true;
            this.ShutdownStyle = Microsoft.VisualBasic.ApplicationServices.ShutdownMode.AfterMainFormCloses;
        }
        
        [global::System.Diagnostics.DebuggerStepThroughAttribute()]
        protected override void OnCreateMainForm() {
            this.MainForm = Form1.DefaultInstance;
        }

        internal static MyApplication Application {
            get {
                return MyApp;
            }
        }

        [System.STAThread()]
        static void Main(string[] args) {
            // Runs before any form exists, as required for this call to take effect.
            System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
            MyApp = new MyApplication();
            MyApp.Run(args);
        }
    }
}
