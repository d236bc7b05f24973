using System;
using braratroNet.Common;
using braratroNet.Common.Hibernate;
using braratroNet.Common.Hibernate.DAL;
using braratroNet.Common.Logging;
using braratroNet.Service.Contracts.Front.Exceptions;
using NHibernate;
using Quarimex.Pos.Domain.BO;
using Quarimex.Pos.Host.Properties;

namespace Quarimex.Pos.Host
{
	/// <summary>
	/// Base of the WCF controllers: each call runs in its own transacted session; a failure is
	/// logged and reaches the front as a fault carrying the text to show.
	/// </summary>
	public abstract class BaseQuarimexController
	{
		protected static readonly ILog Log = BraratroBizLogManager.GetLogger(typeof(BaseQuarimexController));
		private readonly HibernateSessionManager sessionManager;

		protected BaseQuarimexController(HibernateSessionManager sessionManager)
		{
			this.sessionManager = sessionManager;
		}

		protected HibernateSessionManager GetSessionManager()
		{
			return sessionManager;
		}

		/// <summary>
		/// The POS must have its settings saved before it serves guests.
		/// </summary>
		protected static void ValidateSettings(ISession session)
		{
			if (session.TryGetSingleton<PosSettings>() == null)
				throw new BusinessProcessException("PosSettings are not set.", Resources.PosSettingsNotSet);
		}

		protected void RunTransactedWrapException(Action<ISession> action, string errorMessageFormat, params object[] args)
		{
			CallTransactedWrapException(session =>
			{
				action(session);
				return 0;
			}, errorMessageFormat, args);
		}

		protected T CallTransactedWrapException<T>(Func<ISession, T> func, string errorMessageFormat, params object[] args)
		{
			try
			{
				return sessionManager.CallTransacted(func);
			}
			catch (Exception e)
			{
				var message = string.Format(errorMessageFormat, args);
				Log.Error(message, e);
				throw FrontFaults.Create(message, e);
			}
		}
	}
}
