/*
 * Command-line runner that loads one stored entity from an XML file, upgrades it from the given
 * version with the upgrade engine, and prints the result. The file's id and type attributes plus
 * its single child element form the entity, and the second argument is parsed as the starting
 * version. The exit code is 1 when the upgrade is not successful; otherwise it is 0, after the
 * updated entities and deleted ids are listed.
 */
namespace UpgradeExample
{
    using System;
    using System.Linq;
    using System.Xml.Linq;
    using log4net;
    using log4net.Appender;
    using log4net.Config;
    using log4net.Layout;
    using velvoBex.Net.UpgradeTool.Core.Entities;
    using velvoBex.Net.UpgradeTool.Core.UpgradeEngine;
    using velvoBex.Net.UpgradeTool.Core.VersionInfo;

    public static class Program
    {
        // UpgradeExample.exe <entity file: <entity id=".." type="..">xml</entity>> <version that wrote it>
        public static int Main(string[] args)
        {
            BasicConfigurator.Configure(new ConsoleAppender { Layout = new PatternLayout("%-5level %message%newline") });
            var file = XElement.Load(args[0]);
            // Single throws unless the root element has exactly one child element.
            var entity = new Entity((Guid)file.Attribute("id"), (string)file.Attribute("type"), file.Elements().Single().ToString());
            var result = Upgrader.Upgrade(new[] { entity }, new UpgradeStartPoint(BraratroVersion.Parse(args[1])), LogManager.GetLogger(typeof(Program)));
            if (!result.IsSuccessful)
            {
                Console.WriteLine("Upgrade failed");
                return 1;
            }

            Console.WriteLine("Upgraded up to rule number {0}", result.CurrentUpgradeRuleNumber);
            foreach (var upgraded in result.UpdatedEntities)
            {
                Console.WriteLine("{0} {1}{2}{3}", upgraded.Id, upgraded.Type, Environment.NewLine, XElement.Parse(upgraded.XmlText));
            }

            foreach (var id in result.DeletedEntityIds)
            {
                Console.WriteLine("{0} deleted", id);
            }

            return 0;
        }
    }
}
