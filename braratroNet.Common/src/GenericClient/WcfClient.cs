using System;
using System.ServiceModel;
using braratroNet.Common.WcfCommon;

namespace braratroNet.Common.GenericClient
{
	/// <summary>
	/// A client channel to a contract that WcfServiceHoster hosts under baseAddress; dispose it by
	/// closing the channel (ICommunicationObject).
	/// </summary>
	public static class WcfClient
	{
		public static TContract Create<TContract>(Uri baseAddress)
		{
			return new ChannelFactory<TContract>(WcfServiceHoster.CreateBinding(),
				new EndpointAddress(WcfServiceHoster.GetAddress(baseAddress, typeof(TContract)))).CreateChannel();
		}
	}
}
