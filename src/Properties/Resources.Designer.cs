namespace torneTec.SystemDesk.Plugins.ImportExport.DbcImport.Properties
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0"), System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("torneTec.SystemDesk.Plugins.ImportExport.DbcImport.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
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

        internal static string Caption
        {
            get
            {
                return ResourceManager.GetString("Caption", resourceCulture);
            }
        }

        internal static string ConnectorPrefix
        {
            get
            {
                return ResourceManager.GetString("ConnectorPrefix", resourceCulture);
            }
        }

        internal static string ControllerPrefix
        {
            get
            {
                return ResourceManager.GetString("ControllerPrefix", resourceCulture);
            }
        }

        internal static string DataTypePrefix
        {
            get
            {
                return ResourceManager.GetString("DataTypePrefix", resourceCulture);
            }
        }

        internal static string Description
        {
            get
            {
                return ResourceManager.GetString("Description", resourceCulture);
            }
        }

        internal static string DynamicPartPostFix
        {
            get
            {
                return ResourceManager.GetString("DynamicPartPostFix", resourceCulture);
            }
        }

        internal static string FileFilter
        {
            get
            {
                return ResourceManager.GetString("FileFilter", resourceCulture);
            }
        }

        internal static string FrameInportName
        {
            get
            {
                return ResourceManager.GetString("FrameInportName", resourceCulture);
            }
        }

        internal static string FrameOutportName
        {
            get
            {
                return ResourceManager.GetString("FrameOutportName", resourceCulture);
            }
        }

        internal static string FramePrefix
        {
            get
            {
                return ResourceManager.GetString("FramePrefix", resourceCulture);
            }
        }

        internal static string IPduInportName
        {
            get
            {
                return ResourceManager.GetString("IPduInportName", resourceCulture);
            }
        }

        internal static string IPduNamePostFix
        {
            get
            {
                return ResourceManager.GetString("IPduNamePostFix", resourceCulture);
            }
        }

        internal static string IPduOutportName
        {
            get
            {
                return ResourceManager.GetString("IPduOutportName", resourceCulture);
            }
        }

        internal static string MessageIdAttributeName
        {
            get
            {
                return ResourceManager.GetString("MessageIdAttributeName", resourceCulture);
            }
        }

        internal static string MessageTypeAttributeName
        {
            get
            {
                return ResourceManager.GetString("MessageTypeAttributeName", resourceCulture);
            }
        }

        internal static string MessageTypeExtendedName
        {
            get
            {
                return ResourceManager.GetString("MessageTypeExtendedName", resourceCulture);
            }
        }

        internal static string MessageTypeIndependentName
        {
            get
            {
                return ResourceManager.GetString("MessageTypeIndependentName", resourceCulture);
            }
        }

        internal static string MessageTypeStandardName
        {
            get
            {
                return ResourceManager.GetString("MessageTypeStandardName", resourceCulture);
            }
        }

        internal static string PluginName
        {
            get
            {
                return ResourceManager.GetString("PluginName", resourceCulture);
            }
        }

        internal static string ReceivingNetworkNodeNotAlive
        {
            get
            {
                return ResourceManager.GetString("ReceivingNetworkNodeNotAlive", resourceCulture);
            }
        }

        internal static string SignalInportName
        {
            get
            {
                return ResourceManager.GetString("SignalInportName", resourceCulture);
            }
        }

        internal static string SignalNamePostFix
        {
            get
            {
                return ResourceManager.GetString("SignalNamePostFix", resourceCulture);
            }
        }

        internal static string SignalOutportName
        {
            get
            {
                return ResourceManager.GetString("SignalOutportName", resourceCulture);
            }
        }

        internal static string StaticPartName
        {
            get
            {
                return ResourceManager.GetString("StaticPartName", resourceCulture);
            }
        }

        internal static string StaticPartPostFix
        {
            get
            {
                return ResourceManager.GetString("StaticPartPostFix", resourceCulture);
            }
        }

        internal static string StatusLineText
        {
            get
            {
                return ResourceManager.GetString("StatusLineText", resourceCulture);
            }
        }

        internal static string SystemSignalError
        {
            get
            {
                return ResourceManager.GetString("SystemSignalError", resourceCulture);
            }
        }

        internal static string TemporarySignalIPduName
        {
            get
            {
                return ResourceManager.GetString("TemporarySignalIPduName", resourceCulture);
            }
        }

        internal static string TransmittingNetworkNodeNotAlive
        {
            get
            {
                return ResourceManager.GetString("TransmittingNetworkNodeNotAlive", resourceCulture);
            }
        }
    }
}
