using System;

namespace velvoBex.Net.UpgradeTool.Core.VersionInfo
{
    /// <summary> Версия продукта вида major.minor.build.revision</summary>
    public sealed class BraratroVersion : IComparable<BraratroVersion>
    {
        private readonly Version version;

        private BraratroVersion(Version version)
        {
            this.version = version;
        }

        public static BraratroVersion Parse(string text)
        {
            // Needs two to four numeric parts; any other text throws.
            return new BraratroVersion(Version.Parse(text));
        }

        /// <summary> Versions of one line share major and minor.</summary>
        internal bool IsSameLine(BraratroVersion other)
        {
            // Build and revision are ignored, so 2.2.169 and 2.2.20021 are on one line.
            return version.Major == other.version.Major && version.Minor == other.version.Minor;
        }

        public int CompareTo(BraratroVersion other)
        {
            // Compares part by part as numbers, so 2.2.169 comes before 2.2.20021.
            return version.CompareTo(other.version);
        }

        public override string ToString()
        {
            return version.ToString();
        }
    }
}
