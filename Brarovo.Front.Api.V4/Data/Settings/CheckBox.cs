/*
 * Boolean setting that adds nothing to the base, and its constructor passes all four arguments
 * straight through.
 */
using System;
using System.Security.Permissions;

namespace Brarovo.Front.Api.V4.Data.Settings
{
    [Serializable]
    public sealed class CheckBox : BaseSetting<bool>
    {
        public CheckBox(string key, bool value, string labelText, bool isReadonly) : base(key, value, labelText, isReadonly)
        {
        }
    }
}
