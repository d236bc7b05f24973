/*
 * Wraps a WCF named-pipe proxy for a troubleshooter service. The constructor builds a channel
 * factory for the contract at the given pipe address, creates the proxy and opens it.
 * RunApplication forwards calls through the proxy, and Dispose closes the channel and then tears
 * down the factory.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;

namespace midaRex.Pos.Synchronization.Services
{
    /// <summary>
    /// Opens a named pipe WCF channel to the troubleshooting helper when constructed and closes it
    /// on Dispose.
    /// </summary>
    public class TroubleshooterCaller : IDisposable
    {
        #region SetupConnection

        private readonly ChannelFactory<ITroubleshooterPipeService> _channelFactory;
        /// <summary>
        /// The same proxy object as Channel, cast to IChannel so its state and lifetime can be
        /// controlled.
        /// </summary>
        private readonly IChannel wcfChannel;
        private readonly ITroubleshooterPipeService Channel;

        public TroubleshooterCaller(string pipeName)
        {
            _channelFactory =
                new ChannelFactory<ITroubleshooterPipeService>(
                    new ServiceEndpoint(
                        ContractDescription.GetContract(typeof (ITroubleshooterPipeService)),
                        new NetNamedPipeBinding(),
                        new EndpointAddress(pipeName)));
            Channel = _channelFactory.CreateChannel();
            wcfChannel = (IChannel) Channel;
            // Opening in the constructor means a missing pipe fails here, not at the first call.
            try
            {
                wcfChannel.Open();
            }
            catch
            {
                // The caller never receives an instance to dispose when opening fails, so the
                // factory is released here before rethrowing.
                _channelFactory.Abort();
                throw;
            }
        }

        public bool IsAlive()
        {
            try
            {
                // Only the Faulted state counts as dead; a Closed channel is still reported alive.
                return wcfChannel.State != CommunicationState.Faulted;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public RunApplicationResult RunApplication(string filePath, string signature, string commandLineParameters)
        {
            try
            {
                return Channel.ExecuteApplication(filePath, signature, commandLineParameters);
            }
            catch (Exception)
            {
                // Any exception from the call, including a faulted channel, becomes an
                // UnknownError result, so callers never see exceptions from RunApplication.
                return new RunApplicationResult(RunApplicationResult.ExecuteApplicationResult.UnknownError);
            }
        }

        #endregion

        public void Dispose()
        {
            try
            {
                wcfChannel.Close();
            }
            catch (CommunicationException)
            {
                // Communication and timeout errors during Close are absorbed after aborting. Any
                // other exception is aborted and then rethrown.
                wcfChannel.Abort();
            }
            catch (TimeoutException)
            {
                wcfChannel.Abort();
            }
            catch (Exception)
            {
                wcfChannel.Abort();
                throw;
            }
            finally
            {
                // Runs whether Close succeeded or not, so the factory is torn down on every
                // Dispose.
                _channelFactory.Abort();
            }
        }
    }
}
