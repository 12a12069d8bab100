/*
 * Holds the product's display strings in static fields. The static constructor fills them before
 * their first access, so callers such as Program can read them with no setup.
 */
using System;

namespace AppResources
{
    internal class AppStrings
    {
        /// <summary>
        /// The fields are public and not readonly, so any code in the assembly can replace a value
        /// after the static constructor has run.
        /// </summary>
        public static string Company;
        public static string ProductName;
        public static string Description;
        public static string VersionedTitle;
        public static string Title;
        public static string AssemblyVersion;
        public static string VersionSuffix;
        public static string DemoNotice;
        public static string InformationCaption;

        static AppStrings()
        {
            Company = "PrinoVex";
            ProductName = "PrinoVex EML to NSF Converter";
            Description = "Converts EML(s) to NSF ";
            VersionedTitle = "PrinoVex EML to NSF Converter v2.0";
            Title = "PrinoVex EML to NSF Converter";
            AssemblyVersion = "v2.0.0.0";
            VersionSuffix = "-v2.0";
            InformationCaption = "Information";
            DemoNotice = "This is Demo Version of PrinoVex EML to NSF Converter. It allows to migrate only 50 emails.";
        }
    }
}
