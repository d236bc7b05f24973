using System;

namespace Brarovo.Front.Api.V4.Data.View
{
	/// <summary>
	/// Настройки расширенного окна числового ввода (IViewManager.ShowExtendedNumericInputPopup).
	/// </summary>
	[Serializable]
	public sealed class ExtendedInputSettings
	{
	}
}
