/*
 * Shows a chooser popup for any item type by turning items into display names and mapping the
 * picked index back to the item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brarovo.Front.Api.V4.UI;

namespace Brarovo.Front.Api.V4.Extensions
{
    public static class ViewManagerExtensions
    {
        public static T ShowChooserPopup<T>(this IViewManager viewManager, string title, IList<T> input, Func<T, string> namingFunc, T selectedItem, ButtonWidth buttonWidth = ButtonWidth.Normal)
        {
            if (input == null)
                throw new ArgumentNullException("input");
            if (namingFunc == null)
                throw new ArgumentNullException("namingFunc");
            // Empty input returns default(T) without showing the popup.
            if (input.Count == 0)
                return default(T);

            var namingList = input.Select(namingFunc).ToList();

            // IndexOf gives -1 when selectedItem is not in the list, and that index is passed on
            // as the preselection.
            var popupResult = viewManager.ShowChooserPopup(title, namingList, input.IndexOf(selectedItem), buttonWidth);
            // Any negative result maps to default(T); for example, -1 from the popup returns null
            // for a reference type.
            return popupResult >= 0 ? input[popupResult] : default(T);
        }
    }
}
