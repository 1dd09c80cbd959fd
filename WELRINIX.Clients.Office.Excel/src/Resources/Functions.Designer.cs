namespace WELRINIX.Clients.Office.Excel.Resources
{
    using System.Reflection;

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class Functions
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Functions()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if ((resourceMan == null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("WELRINIX.Clients.Office.Excel.Resources.Functions", typeof(Functions).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        public static string CircularReference
        {
            get
            {
                return ResourceManager.GetString("CircularReference", resourceCulture);
            }
        }

        public static string CriticalError
        {
            get
            {
                return ResourceManager.GetString("CriticalError", resourceCulture);
            }
        }

        public static string FunctionDescriptors
        {
            get
            {
                return ResourceManager.GetString("FunctionDescriptors", resourceCulture);
            }
        }

        public static string InvalidArg_AutoRefresh
        {
            get
            {
                return ResourceManager.GetString("InvalidArg_AutoRefresh", resourceCulture);
            }
        }

        public static string InvalidArg_NoQueryProvided
        {
            get
            {
                return ResourceManager.GetString("InvalidArg_NoQueryProvided", resourceCulture);
            }
        }

        public static string InvalidArg_NotARange
        {
            get
            {
                return ResourceManager.GetString("InvalidArg_NotARange", resourceCulture);
            }
        }

        public static string InvalidArg_OutputCollision
        {
            get
            {
                return ResourceManager.GetString("InvalidArg_OutputCollision", resourceCulture);
            }
        }

        public static string InvalidArg_QueryNotFoundFormat
        {
            get
            {
                return ResourceManager.GetString("InvalidArg_QueryNotFoundFormat", resourceCulture);
            }
        }

        public static string InvalidRange_CrossSheetReference
        {
            get
            {
                return ResourceManager.GetString("InvalidRange_CrossSheetReference", resourceCulture);
            }
        }

        public static string InvalidRange_Generic
        {
            get
            {
                return ResourceManager.GetString("InvalidRange_Generic", resourceCulture);
            }
        }

        public static string InvalidRange_InsufficientAreaRenderer
        {
            get
            {
                return ResourceManager.GetString("InvalidRange_InsufficientAreaRenderer", resourceCulture);
            }
        }

        public static string InvalidRange_NoData
        {
            get
            {
                return ResourceManager.GetString("InvalidRange_NoData", resourceCulture);
            }
        }

        public static string InvalidRange_NotAColumn
        {
            get
            {
                return ResourceManager.GetString("InvalidRange_NotAColumn", resourceCulture);
            }
        }

        public static string InvalidRange_NotARow
        {
            get
            {
                return ResourceManager.GetString("InvalidRange_NotARow", resourceCulture);
            }
        }

        public static string InvalidRange_NotARowOrColumn
        {
            get
            {
                return ResourceManager.GetString("InvalidRange_NotARowOrColumn", resourceCulture);
            }
        }

        public static string InvalidRange_SheetsNotEqual
        {
            get
            {
                return ResourceManager.GetString("InvalidRange_SheetsNotEqual", resourceCulture);
            }
        }

        public static string MetadataError
        {
            get
            {
                return ResourceManager.GetString("MetadataError", resourceCulture);
            }
        }

        public static string OutOfMemory
        {
            get
            {
                return ResourceManager.GetString("OutOfMemory", resourceCulture);
            }
        }
    }
}
