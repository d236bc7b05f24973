namespace Brarovo.Front.Api.V4.UI
{
    /// <summary>
    /// Defines all possible button widths (width is changed along with content) 
    /// </summary>
    public enum ButtonWidth
    {
        /// <summary>
        /// Starts at 1, so default(ButtonWidth) is 0 and matches no named width.
        /// </summary>
        Wider = 1,
        Wide, 
        Normal, 
        Narrow,
        Narrower,
        Supernarrow,
        /// <summary>
        /// Alias of Normal, so both names compare equal and share one value.
        /// </summary>
        Default = Normal
    }
}
