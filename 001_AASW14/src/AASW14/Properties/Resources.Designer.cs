namespace AASW14.Properties {
    /// <summary>
    ///   Strongly typed resources of Resources.resx (the connection state icons and the About button image).
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal Resources() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null))
                    resourceMan = new global::System.Resources.ResourceManager("AASW14.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }
        
        internal static System.Drawing.Bitmap ErrorBitmap => (System.Drawing.Bitmap)ResourceManager.GetObject("ErrorBitmap");
        
        internal static System.Drawing.Bitmap SplashBitmap => (System.Drawing.Bitmap)ResourceManager.GetObject("SplashBitmap");
        
        internal static System.Drawing.Bitmap StartBitmap => (System.Drawing.Bitmap)ResourceManager.GetObject("StartBitmap");
    }
}
