/*
 * Keeps application-wide values: static path fields and an output-directory flag shared by every
 * caller, plus a per-instance skin, icon and embed-file list. The look-and-feel object and the
 * icon are created lazily on first read and then reused. Setting LookAndFeelName goes through
 * DefaultUserLookAndFeel, so the skin object exists before the new name is stored.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using DevExpress.LookAndFeel;

namespace SDPdfEmbedder
{
    public class Settings
    {
        public static String PdfFilePath = "";
        public static String OutputDirectory = "";
        public static Boolean ShowOutputDirectory = false;
        private List<string> lstEmbeddFiles = new List<string>();
        private UserLookAndFeel mDefaultUserLookAndFeel;
        private String mLookAndFeelName = "Money Twins";
        private Icon mAppIcon;


        public UserLookAndFeel DefaultUserLookAndFeel
        {
            get
            {
                if (mDefaultUserLookAndFeel == null)
                {
                    mDefaultUserLookAndFeel = new UserLookAndFeel(null);
                    mDefaultUserLookAndFeel.SetSkinStyle(LookAndFeelName);
                }
                return mDefaultUserLookAndFeel;
            }

        }

        public String LookAndFeelName
        {
            get { return mLookAndFeelName; }
            set
            {
                // Null, empty or unchanged names are ignored, so the skin is reapplied only on a
                // real change.
                if (!String.IsNullOrEmpty(value) && mLookAndFeelName != value)
                {
                    DefaultUserLookAndFeel.SetSkinStyle(value);
                    mLookAndFeelName = value;
                }
            }
        }

        public List<String> EmbeddFiles
        {
            get { return lstEmbeddFiles; }
            set { lstEmbeddFiles = value; }
        }

        public Icon AppIcon
        {
            get
            {
                if (mAppIcon == null)
                {
                    // The icon comes from the running assembly's file, read once and cached.
                    mAppIcon = Icon.ExtractAssociatedIcon(Assembly.GetExecutingAssembly().Location);
                }
                return mAppIcon;
            }
        }

    }
}
