using System;

// ReSharper disable once CheckNamespace
namespace Brarovo.Front.Api.V4.UI
{
    /// <summary>
    /// Represents progress bar;
    /// </summary>
    public interface IProgressBar
    {
        /// <summary>
        /// Changes progress bar message.
        /// </summary>
        /// <param name="message">String.</param>
        void ChangeMessage(String message);
    }
}
