namespace GalleNor.Properties {
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("GalleNor.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static string generalError {
            get {
                return ResourceManager.GetString("generalError");
            }
        }
        
        internal static string questionBackup {
            get {
                return ResourceManager.GetString("questionBackup");
            }
        }
        
        internal static string questionShowBackup {
            get {
                return ResourceManager.GetString("questionShowBackup");
            }
        }
    }
}
