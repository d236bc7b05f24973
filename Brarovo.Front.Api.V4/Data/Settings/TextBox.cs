/*
 * String setting that also carries a MaxLength, which is stored without checking it or comparing
 * it with the length of the value.
 */
using System;
using System.Security.Permissions;

namespace Brarovo.Front.Api.V4.Data.Settings
{
    [Serializable]
    public sealed class TextBox : BaseSetting<string>
    {
        public int MaxLength { get; set; }

        public TextBox(string key, string value, string labelText, bool isReadonly, int maxLength) : base(key, value, labelText, isReadonly)
        {
            MaxLength = maxLength;
        }
    }

}
