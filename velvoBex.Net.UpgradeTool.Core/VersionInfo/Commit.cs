namespace velvoBex.Net.UpgradeTool.Core.VersionInfo
{
    /// <summary> Commit of a rule: its revision and the first version that holds it.</summary>
    internal sealed class Commit
    {
        internal Commit(BraratroVersion version, int revision)
        {
            Version = version;
            Revision = revision;
        }

        internal BraratroVersion Version { get; }

        internal int Revision { get; }
    }
}
