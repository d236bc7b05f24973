namespace Brarovo.Data
{
    using System.Collections.Generic;

    public sealed class TapiSettings
    {
        public TapiLinesFilterType FilterType { get; set; }

        /// <summary>Selects the lines by name in REGEX mode; its single group, if any, is the display name.</summary>
        public string LinesFilterRegex { get; set; }

        /// <summary>Line name to display name, in HARDCODE mode.</summary>
        public Dictionary<string, string> ObservableLines { get; set; }

        /// <summary>Composite format with the caller id as {0}.</summary>
        public string PhoneFormat { get; set; }
    }
}
