// Stand-in for the Spring.NET container (Spring.Core): the application context, its registry and
// its exception, as the POS service calls them.
using System;
using System.Collections.Generic;

namespace Spring.Context
{
	/// <summary>
	/// A container of named objects; disposing it destroys the singletons it created.
	/// </summary>
	public interface IApplicationContext : IDisposable
	{
		string Name { get; }

		IApplicationContext ParentContext { get; }

		object GetObject(string name);
	}

	public class ApplicationContextException : Exception
	{
		public ApplicationContextException(string message, Exception innerException = null) : base(message, innerException)
		{
		}
	}
}

namespace Spring.Context.Support
{
	/// <summary>
	/// The process-wide contexts by name; GetContext() returns the one named spring.root.
	/// </summary>
	public static class ContextRegistry
	{
		public const string DefaultRootContextName = "spring.root";
		private static readonly Dictionary<string, IApplicationContext> contexts = new Dictionary<string, IApplicationContext>();

		public static IApplicationContext GetContext()
		{
			lock (contexts)
			{
				if (contexts.TryGetValue(DefaultRootContextName, out var context))
					return context;
			}
			throw new ApplicationContextException($"No context registered under name '{DefaultRootContextName}'.");
		}

		public static void RegisterContext(IApplicationContext context)
		{
			lock (contexts)
			{
				if (contexts.ContainsKey(context.Name))
					throw new ApplicationContextException($"Existing context '{context.Name}' already registered.");
				contexts.Add(context.Name, context);
			}
		}

		internal static void Unregister(IApplicationContext context)
		{
			lock (contexts)
			{
				if (contexts.TryGetValue(context.Name, out var registered) && registered == context)
					contexts.Remove(context.Name);
			}
		}
	}
}
