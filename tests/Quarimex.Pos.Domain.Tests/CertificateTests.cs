using System;
using braratroNet.Common;
using Quarimex.Pos.Domain.BO.Certificate;
using Xunit;

namespace Quarimex.Pos.Domain.Tests
{
	public class CertificateTests : IDisposable
	{
		private static readonly DateTimeOffset Activated = new DateTimeOffset(2026, 1, 1, 12, 0, 0, TimeSpan.Zero);

		/// <summary>
		/// Nominal 100, lifetime 30 days; an inactive certificate has no activation date.
		/// </summary>
		private static Certificate Create(CertificateStatus status, decimal balance = 100)
		{
			return new Certificate(Guid.NewGuid(), "S", "001", CertificateType.MultipleUse, status, Activated, 100, balance, 30)
			{
				ActivationDate = status == CertificateStatus.Inactive ? (DateTimeOffset?)null : Activated
			};
		}

		/// <summary>
		/// SystemTime is static, so it is reset after each test to keep a set clock from leaking
		/// into others.
		/// </summary>
		public void Dispose() => SystemTime.Reset();

		[Fact]
		public void ExpiresLifeTimeDaysAfterActivationAndNeverWhenNotActivated()
		{
			// One minute either side of 30 days after activation.
			SystemTime.Set(Activated.AddDays(30).AddMinutes(-1));
			Assert.False(Create(CertificateStatus.Activated).IsExpired);
			SystemTime.Set(Activated.AddDays(30).AddMinutes(1));
			Assert.True(Create(CertificateStatus.Activated).IsExpired);
			// Without an activation date a certificate never expires.
			Assert.False(Create(CertificateStatus.Inactive).IsExpired);
		}

		[Fact]
		public void CanBeUsedOnlyWhenActivatedNotBlockedNotDeletedWithBalanceAndNotExpired()
		{
			SystemTime.Set(Activated.AddDays(1));
			Assert.True(Create(CertificateStatus.Activated).CanBeUsed);

			var blocked = Create(CertificateStatus.Blocked);
			Assert.True(blocked.IsBlocked);
			// Blocked status counts as blocked, not as activated.
			Assert.False(blocked.IsActivated);
			Assert.False(blocked.CanBeUsed);
			Assert.False(Create(CertificateStatus.Inactive).CanBeUsed);
			Assert.False(Create(CertificateStatus.Activated, balance: 0).CanBeUsed);
			var deleted = Create(CertificateStatus.Activated);
			deleted.IsDeleted = true;
			Assert.False(deleted.CanBeUsed);

			SystemTime.Set(Activated.AddDays(31));
			// 31 days after activation it has expired, so it can no longer be used.
			Assert.False(Create(CertificateStatus.Activated).CanBeUsed);
		}
	}
}
