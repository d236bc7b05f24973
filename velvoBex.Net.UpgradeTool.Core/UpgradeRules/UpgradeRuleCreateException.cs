using System;

namespace velvoBex.Net.UpgradeTool.Core.UpgradeRules {
	/// <summary>
	/// Exceptoin when Upgrade Rule factory failed to create rule of desired type.
	/// </summary>
	/// <seealso cref="UpgradeRulesLoader.CreateUpgradeRule" />
	internal sealed class UpgradeRuleCreateException : Exception {
		internal UpgradeRuleCreateException(Type upgradeRuleType, Exception innerException)
			: base(CreateExceptionMessage(upgradeRuleType), innerException) {
		}

		private static string CreateExceptionMessage(Type upgradeRuleType) {
			// The null check runs inside the base constructor call. Passing null raises
			// ArgumentNullException instead of this exception.
			if (upgradeRuleType == null)
				throw new ArgumentNullException("upgradeRuleType");

			return string.Format("Failed to create instance of upgrade rule '{0}'.", upgradeRuleType);
		}
	}
}
