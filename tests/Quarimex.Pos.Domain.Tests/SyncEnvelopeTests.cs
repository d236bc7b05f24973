using System;
using braratroNet.Common;
using Quarimex.Server.Contracts.Data.Synchronize;
using Quarimex.Server.Contracts.Data.Synchronize.Coupons;
using Quarimex.Server.Contracts.Data.Synchronize.Guests;
using Quarimex.Server.Contracts.Data.Synchronize.PosToMain;
using Quarimex.Server.Contracts.Data.Synchronize.Settings;
using Quarimex.Server.Contracts.Versioning;
using Xunit;

namespace Quarimex.Pos.Domain.Tests
{
	public class SyncEnvelopeTests
	{
		[Fact]
		public void CompressedSynchronizeRequestRoundTripsInItsEnvelope()
		{
			var request = new UniformSynchronizeRequest(new BatchedSynchronizeRequest(), new SynchronizeSettingsRequest());
			var posId = Guid.NewGuid();
			var envelope = new PosToServerRequest("login", "secret", MethodType.UniformMethod, request.ToJson().Compress(),
				EnumUtils.GetLast<GlobalContractsVersion>(), posId, TimeSpan.FromSeconds(30));

			var received = envelope.ToJson().FromJson<PosToServerRequest>();

			Assert.Equal(("login", "secret", MethodType.UniformMethod, posId, TimeSpan.FromSeconds(30)),
				(received.Login, received.Password, received.Method, received.PosId, received.RequestTimeout));
			Assert.Equal(EnumUtils.GetLast<GlobalContractsVersion>(), received.ContractsVersion);
			Assert.DoesNotContain("{", received.Body);
			var body = received.Body.UncompressJsonIfNeeded().FromJson<UniformSynchronizeRequest>();
			Assert.NotNull(body.Entities);
			Assert.NotNull(body.Settings);
			// Uncompressed JSON bodies (the other methods) pass through unchanged.
			Assert.Equal(request.ToJson(), request.ToJson().UncompressJsonIfNeeded());
			// Coupon contracts go by their member names too.
			var coupons = new CouponSeries { Coupons = new[] { new Coupon() } }.ToJson();
			Assert.Contains("\"whenCreated\"", coupons);
			Assert.Contains("\"couponSerieId\"", coupons);
		}
	}
}
