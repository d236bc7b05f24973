using System;
using System.Collections.Generic;
using Brarovo.Front.Api.V4.Data.View;

// ReSharper disable once CheckNamespace
namespace Brarovo.Front.Api.V4.UI
{
    /// <summary>
    /// Represents class for view making
    /// </summary>
    public interface IViewManager
    {
        /// <summary>
        /// Displays input popup to user
        /// </summary>
        /// <param name="title"> Title of the popup</param>
        /// <param name="type"> Desired type </param>
        /// <param name="initialValue"> Value initially displayed </param>
        /// <returns> Contains operation result and value </returns>
        IInputResult ShowInputPopup(String title, InputTypes type, int? initialValue = null);

        /// <summary>
        /// Displays chooser popup to user
        /// </summary>
        /// <param name="title"> Title of the popup</param>
        /// <param name="input">Choices</param>
        /// <param name="selectedItemIndex">Index of item to be select initially</param>
        /// <param name="buttonWidth">Width of button</param>
        /// <returns> Index of selected item</returns>
        int ShowChooserPopup(String title, IList<string> input, int selectedItemIndex = -1, ButtonWidth buttonWidth = ButtonWidth.Normal);

        /// <summary>
        ///  Displays extended numeric input popup to user 
        ///  Context menu section is available only in this input popup type
        /// </summary>
        /// <param name="title">Title of the popup</param>
        /// <param name="hint">Hint</param>
        /// <param name="settings">Settings for popup</param>
        /// <returns>ExtendedInputResult</returns>
        IInputResult ShowExtendedNumericInputPopup(String title, String hint, ExtendedInputSettings settings);

        /// <summary>
        ///  Displays yes/no popup to user 
        /// </summary>
        /// <param name="title">Title of the popup</param>
        /// <param name="message">Message</param>
        /// <returns>true if user clicked Yes otherwise Cancel</returns>
        bool ShowYesNoPopup(String title, String message);
    }
}
