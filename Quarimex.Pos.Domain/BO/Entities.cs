/*
 * Entity types with no members beyond BaseEntity's. PosRepositoryFactory names several of them in
 * repository properties that it leaves null.
 */
using braratroNet.Common.Domain.BO.DB;

namespace Quarimex.Pos.Domain.BO
{
	public class MarketingCampaign : BaseEntity
	{
	}

	public class MarketingCampaignAction : BaseEntity
	{
	}

	public class MarketingCampaignToWalletBinding : BaseEntity
	{
	}

	public class GuestCategory : BaseEntity
	{
	}

	public class GuestCategoryBinding : BaseEntity
	{
	}

	public class ComboCategory : BaseEntity
	{
	}

	public class ApiClient : BaseEntity
	{
	}

	public class CardMask : BaseEntity
	{
	}
}
