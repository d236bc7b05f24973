using System;

namespace Brarovo.Front.Api.V4.UI
{
    /// <summary>
    /// A button that IPluginIntegrationService.AddButton puts on the front's screen. It stays in the
    /// plugin's process and is handed to the front by reference, so the front's click runs the
    /// plugin's action in the plugin.
    /// </summary>
    public sealed class Button : MarshalByRefObject
    {
        private readonly Action<IViewManager, IReceiptPrinter, IProgressBar> action;

        public Button(string caption, Action<IViewManager, IReceiptPrinter, IProgressBar> action)
        {
            if (caption == null)
                throw new ArgumentNullException("caption");
            if (action == null)
                throw new ArgumentNullException("action");
            Caption = caption;
            this.action = action;
        }

        public string Caption { get; private set; }

        public void Execute(IViewManager viewManager, IReceiptPrinter printer, IProgressBar progressBar)
        {
            action(viewManager, printer, progressBar);
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
