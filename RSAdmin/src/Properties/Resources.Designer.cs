namespace RS.Admin.Properties {
    
    
    /// <summary>
    /// Strongly-typed access to the images in Resources.resx.
    /// </summary>
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("RS.Admin.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Drawing.Bitmap checkmark {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("checkmark")));
            }
        }
        
        internal static global::System.Drawing.Bitmap exclamationmark {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("exclamationmark")));
            }
        }
    }
}
