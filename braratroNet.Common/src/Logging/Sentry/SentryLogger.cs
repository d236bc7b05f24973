/*
 * Sends warnings and errors to Sentry once Configure supplies a DSN, tags and ignored-error
 * filters. Configure disposes any earlier SDK instance and replaces the filter set. The
 * before-send callback reads the filters field for each event and drops the event by returning
 * null when any filter matches. WarnMessage sends only while the SDK is enabled, and Dispose shuts
 * the SDK instance down.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using global::Sentry;

namespace braratroNet.Common.Logging.Sentry
{
	/// <summary>
	/// Error reporting to Sentry, off until main configures it with its token (the DSN). Events
	/// matching an ignored-error filter are not sent.
	/// </summary>
	public class SentryLogger : IDisposable
	{
		public const string ProductHeader = "product";
		public const string ClientCrmId = "client.crmId";
		public const string ClientOrganizationName = "client.organizationName";

		private IDisposable sdk;
		private SentryErrorFilter[] filters = new SentryErrorFilter[0];

		public void Configure(string token, IEnumerable<SentryErrorFilter> ignoredErrorFilters, IDictionary<string, string> tags)
		{
			// Null filters mean none, so every event is sent.
			filters = (ignoredErrorFilters ?? Enumerable.Empty<SentryErrorFilter>()).ToArray();
			sdk?.Dispose();
			sdk = SentrySdk.Init(options =>
			{
				options.Dsn = token;
				// Tests the formatted message, else the exception's message; e.g. a filter with
				// only the message regex "timeout" drops an exception event whose message contains
				// "timeout".
				options.SetBeforeSend((sentryEvent, hint) =>
					filters.Any(f => f.Matches(sentryEvent.Message?.Formatted ?? sentryEvent.Exception?.Message, sentryEvent.Exception?.StackTrace)) ? null : sentryEvent);
			});
			SentrySdk.ConfigureScope(scope => scope.SetTags(tags));
		}

		public void WarnMessage(string message)
		{
			if (SentrySdk.IsEnabled)
				SentrySdk.CaptureMessage(message, SentryLevel.Warning);
		}

		public void Dispose()
		{
			sdk?.Dispose();
		}

		/// <summary>
		/// Matches when each of its regexes that is set matches (the message, the exception's stack).
		/// </summary>
		public class SentryErrorFilter
		{
			private readonly Regex message;
			private readonly Regex exceptionStack;

			public SentryErrorFilter(string messageFilterRegex, string exceptionStackFilterRegex)
			{
				message = string.IsNullOrEmpty(messageFilterRegex) ? null : new Regex(messageFilterRegex);
				exceptionStack = string.IsNullOrEmpty(exceptionStackFilterRegex) ? null : new Regex(exceptionStackFilterRegex);
			}

			public bool Matches(string eventMessage, string stackTrace)
			{
				// A filter with neither regex matches nothing, so it never drops every event; a
				// null message or stack is tested as empty text.
				return (message != null || exceptionStack != null)
					&& (message == null || message.IsMatch(eventMessage ?? string.Empty))
					&& (exceptionStack == null || exceptionStack.IsMatch(stackTrace ?? string.Empty));
			}
		}
	}
}
