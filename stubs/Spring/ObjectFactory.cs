// Stand-in for Spring.NET's object factory namespace (Spring.Core): the exceptions of object creation
// and the placeholder configurer that fills ${name} values from its properties and the environment.
using System;
using System.Collections.Specialized;
using System.Text.RegularExpressions;

namespace Spring.Objects.Factory
{
	public class ObjectCreationException : Exception
	{
		public ObjectCreationException(string objectName, string message, Exception innerException = null)
			: base($"Error creating object '{objectName}': {message}", innerException)
		{
		}
	}

	public class NoSuchObjectDefinitionException : Exception
	{
		public NoSuchObjectDefinitionException(string objectName) : base($"No object named '{objectName}' is defined.")
		{
		}
	}
}

namespace Spring.Objects.Factory.Config
{
	public enum EnvironmentVariableMode
	{
		Never,
		Fallback,
		Override
	}

	public class PropertyPlaceholderConfigurer
	{
		public NameValueCollection Properties { get; set; } = new NameValueCollection();

		public EnvironmentVariableMode EnvironmentVariableMode { get; set; } = EnvironmentVariableMode.Fallback;

		public string ResolvePlaceholders(string text)
		{
			// Unlike Spring.NET, this stub does not search a substituted value again for further
			// ${...} placeholders.
			return Regex.Replace(text, @"\$\{([^}]+)\}", m =>
			{
				var name = m.Groups[1].Value;
				var environment = EnvironmentVariableMode == EnvironmentVariableMode.Never ? null : Environment.GetEnvironmentVariable(name);
				return (EnvironmentVariableMode == EnvironmentVariableMode.Override ? environment ?? Properties[name] : Properties[name] ?? environment)
					?? throw new ObjectCreationException(null, $"could not resolve placeholder '{name}'");
			});
		}
	}
}
