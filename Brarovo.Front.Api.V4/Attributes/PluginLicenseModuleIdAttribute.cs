/*
 * Class-only, single-use attribute that stores one integer module id given at construction and
 * exposes it read-only.
 */
using System;
using System.Security.Permissions;

namespace Brarovo.Front.Api.V4.Attributes
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class PluginLicenseModuleIdAttribute : Attribute
    {
        public int ModuleId { get; private set; }

        public PluginLicenseModuleIdAttribute(int moduleId)
        {
            ModuleId = moduleId;
        }
    }
}
