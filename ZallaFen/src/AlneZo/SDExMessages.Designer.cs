namespace AlneZo {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class SDExMessages {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal SDExMessages() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("AlneZo.SDExMessages", typeof(SDExMessages).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string E001 {
            get {
                return ResourceManager.GetString("E001", resourceCulture);
            }
        }
        
        internal static string E006 {
            get {
                return ResourceManager.GetString("E006", resourceCulture);
            }
        }
        
        internal static string E007 {
            get {
                return ResourceManager.GetString("E007", resourceCulture);
            }
        }
        
        internal static string E008 {
            get {
                return ResourceManager.GetString("E008", resourceCulture);
            }
        }
        
        internal static string E009 {
            get {
                return ResourceManager.GetString("E009", resourceCulture);
            }
        }
        
        internal static string E010 {
            get {
                return ResourceManager.GetString("E010", resourceCulture);
            }
        }
        
        internal static string E011 {
            get {
                return ResourceManager.GetString("E011", resourceCulture);
            }
        }
        
        internal static string E012 {
            get {
                return ResourceManager.GetString("E012", resourceCulture);
            }
        }
        
        internal static string E013 {
            get {
                return ResourceManager.GetString("E013", resourceCulture);
            }
        }
        
        internal static string E014 {
            get {
                return ResourceManager.GetString("E014", resourceCulture);
            }
        }
        
        internal static string E015 {
            get {
                return ResourceManager.GetString("E015", resourceCulture);
            }
        }
        
        internal static string E020 {
            get {
                return ResourceManager.GetString("E020", resourceCulture);
            }
        }
        
        internal static string E022 {
            get {
                return ResourceManager.GetString("E022", resourceCulture);
            }
        }
        
        internal static string E023 {
            get {
                return ResourceManager.GetString("E023", resourceCulture);
            }
        }
        
        internal static string E024 {
            get {
                return ResourceManager.GetString("E024", resourceCulture);
            }
        }
        
        internal static string E025 {
            get {
                return ResourceManager.GetString("E025", resourceCulture);
            }
        }
        
        internal static string E101 {
            get {
                return ResourceManager.GetString("E101", resourceCulture);
            }
        }
        
        internal static string E102 {
            get {
                return ResourceManager.GetString("E102", resourceCulture);
            }
        }
        
        internal static string E103 {
            get {
                return ResourceManager.GetString("E103", resourceCulture);
            }
        }
        
        internal static string E104 {
            get {
                return ResourceManager.GetString("E104", resourceCulture);
            }
        }
        
        internal static string E105 {
            get {
                return ResourceManager.GetString("E105", resourceCulture);
            }
        }
        
        internal static string E106 {
            get {
                return ResourceManager.GetString("E106", resourceCulture);
            }
        }
        
        internal static string E108 {
            get {
                return ResourceManager.GetString("E108", resourceCulture);
            }
        }
        
        internal static string E109 {
            get {
                return ResourceManager.GetString("E109", resourceCulture);
            }
        }
        
        internal static string E110 {
            get {
                return ResourceManager.GetString("E110", resourceCulture);
            }
        }
        
        internal static string E120 {
            get {
                return ResourceManager.GetString("E120", resourceCulture);
            }
        }
        
        internal static string E200 {
            get {
                return ResourceManager.GetString("E200", resourceCulture);
            }
        }
        
        internal static string E201 {
            get {
                return ResourceManager.GetString("E201", resourceCulture);
            }
        }
        
        internal static string E203 {
            get {
                return ResourceManager.GetString("E203", resourceCulture);
            }
        }
        
        internal static string E204 {
            get {
                return ResourceManager.GetString("E204", resourceCulture);
            }
        }
        
        internal static string E300 {
            get {
                return ResourceManager.GetString("E300", resourceCulture);
            }
        }
        
        internal static string E301 {
            get {
                return ResourceManager.GetString("E301", resourceCulture);
            }
        }
        
        internal static string E990 {
            get {
                return ResourceManager.GetString("E990", resourceCulture);
            }
        }
        
        internal static string E991 {
            get {
                return ResourceManager.GetString("E991", resourceCulture);
            }
        }
        
        internal static string E992 {
            get {
                return ResourceManager.GetString("E992", resourceCulture);
            }
        }
        
        internal static string E993 {
            get {
                return ResourceManager.GetString("E993", resourceCulture);
            }
        }
        
        internal static string I001 {
            get {
                return ResourceManager.GetString("I001", resourceCulture);
            }
        }
        
        internal static string I002 {
            get {
                return ResourceManager.GetString("I002", resourceCulture);
            }
        }
        
        internal static string I010 {
            get {
                return ResourceManager.GetString("I010", resourceCulture);
            }
        }
        
        internal static string I020 {
            get {
                return ResourceManager.GetString("I020", resourceCulture);
            }
        }
        
        internal static string Q001 {
            get {
                return ResourceManager.GetString("Q001", resourceCulture);
            }
        }
        
        internal static string Q002 {
            get {
                return ResourceManager.GetString("Q002", resourceCulture);
            }
        }
        
        internal static string Q003 {
            get {
                return ResourceManager.GetString("Q003", resourceCulture);
            }
        }
        
        internal static string Q004 {
            get {
                return ResourceManager.GetString("Q004", resourceCulture);
            }
        }
        
        internal static string Q100 {
            get {
                return ResourceManager.GetString("Q100", resourceCulture);
            }
        }
        
        internal static string Q101 {
            get {
                return ResourceManager.GetString("Q101", resourceCulture);
            }
        }
        
        internal static string Q102 {
            get {
                return ResourceManager.GetString("Q102", resourceCulture);
            }
        }
        
        internal static string Q103 {
            get {
                return ResourceManager.GetString("Q103", resourceCulture);
            }
        }
        
        internal static string Q104 {
            get {
                return ResourceManager.GetString("Q104", resourceCulture);
            }
        }
        
        internal static string Q110 {
            get {
                return ResourceManager.GetString("Q110", resourceCulture);
            }
        }
        
        internal static string Q200 {
            get {
                return ResourceManager.GetString("Q200", resourceCulture);
            }
        }
        
        internal static string Q201 {
            get {
                return ResourceManager.GetString("Q201", resourceCulture);
            }
        }
        
        internal static string Q202 {
            get {
                return ResourceManager.GetString("Q202", resourceCulture);
            }
        }
        
        internal static string Q300 {
            get {
                return ResourceManager.GetString("Q300", resourceCulture);
            }
        }
        
        internal static string Q350 {
            get {
                return ResourceManager.GetString("Q350", resourceCulture);
            }
        }
    }
}
