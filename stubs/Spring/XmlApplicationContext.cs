// Stand-in for Spring.NET's XmlApplicationContext: reads <object> definitions (type, constructor-arg,
// property, ref, value, list, inner object, null, name-values) and builds the objects; ${name} in
// values is replaced by the PropertyPlaceholderConfigurer defined in the files. The named objects are
// singletons, created when the context is built, in file order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Spring.Objects.Factory;
using Spring.Objects.Factory.Config;

namespace Spring.Context.Support
{
	public class XmlApplicationContext : IApplicationContext
	{
		private readonly Dictionary<string, XElement> definitions = new Dictionary<string, XElement>();
		private readonly Dictionary<string, object> singletons = new Dictionary<string, object>();
		private readonly List<object> created = new List<object>();
		private readonly HashSet<string> inCreation = new HashSet<string>();
		private readonly List<PropertyPlaceholderConfigurer> placeholderConfigurers = new List<PropertyPlaceholderConfigurer>();

		public XmlApplicationContext(string name, IApplicationContext parentContext, params string[] configurationLocations)
		{
			Name = name;
			ParentContext = parentContext;
			var objects = configurationLocations.SelectMany(l => XDocument.Load(l).Root.Elements())
				.Where(e => e.Name.LocalName == "object").ToList();
			for (var i = 0; i < objects.Count; i++)
				definitions[Attr(objects[i], "id") ?? "#" + i] = objects[i];
			try
			{
				lock (singletons)
				{
					foreach (var e in objects.Where(e => ResolveType(Attr(e, "type")) == typeof(PropertyPlaceholderConfigurer)))
						placeholderConfigurers.Add((PropertyPlaceholderConfigurer) GetObject(definitions.First(d => d.Value == e).Key));
					// Every definition is built eagerly as a singleton; the singleton and
					// lazy-init attributes that Spring.NET reads for prototypes and deferred
					// creation are not looked at.
					foreach (var id in definitions.Keys.ToList())
						GetObject(id);
				}
			}
			catch
			{
				Dispose();
				throw;
			}
		}

		public string Name { get; }

		public IApplicationContext ParentContext { get; }

		public object GetObject(string name)
		{
			lock (singletons)
			{
				if (singletons.TryGetValue(name, out var singleton))
					return singleton;
				if (!definitions.TryGetValue(name, out var definition))
				{
					if (ParentContext != null)
						return ParentContext.GetObject(name);
					throw new NoSuchObjectDefinitionException(name);
				}
				if (!inCreation.Add(name))
					throw new ObjectCreationException(name, "circular reference");
				try
				{
					return Create(definition, name);
				}
				catch (ObjectCreationException)
				{
					throw;
				}
				catch (Exception e)
				{
					throw new ObjectCreationException(name, (e as TargetInvocationException)?.InnerException?.Message ?? e.Message, e);
				}
				finally
				{
					inCreation.Remove(name);
				}
			}
		}

		private object Create(XElement definition, string name)
		{
			var type = ResolveType(Attr(definition, "type"));
			var args = definition.Elements().Where(e => e.Name.LocalName == "constructor-arg").ToList();
			// Arguments are matched by their name attribute only; Spring.NET's index and type
			// attributes on constructor-arg are ignored, so an argument without name matches no
			// constructor.
			var ctor = type.GetConstructors(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
				.Where(c => c.GetParameters().Length == args.Count && args.All(a => c.GetParameters().Any(p => p.Name == Attr(a, "name"))))
				.OrderBy(c => c.IsPublic ? 0 : 1).FirstOrDefault()
				?? throw new ObjectCreationException(name, $"no constructor of {type} takes {args.Count} arguments as given");
			var parameters = ctor.GetParameters();
			var values = new object[parameters.Length];
			for (var i = 0; i < args.Count; i++)
			{
				var index = Array.FindIndex(parameters, p => p.Name == Attr(args[i], "name"));
				values[index] = Resolve(args[i], parameters[index].ParameterType);
			}
			var instance = ctor.Invoke(values);
			if (name != null)
				singletons[name] = instance;
			created.Add(instance);
			foreach (var p in definition.Elements().Where(e => e.Name.LocalName == "property"))
			{
				var property = type.GetProperty(Attr(p, "name"), BindingFlags.Public | BindingFlags.Instance)
					?? throw new ObjectCreationException(name, $"{type} has no public property {Attr(p, "name")}");
				property.SetValue(instance, Resolve(p, property.PropertyType));
			}
			return instance;
		}

		private object Resolve(XElement holder, Type targetType)
		{
			if (Attr(holder, "ref") != null)
				return GetObject(Attr(holder, "ref"));
			if (Attr(holder, "value") != null)
				return Convert(Attr(holder, "value"), targetType);
			var element = holder.Elements().Single();
			switch (element.Name.LocalName)
			{
				case "null":
					return null;
				case "object":
					return Create(element, null);
				case "name-values":
					var collection = new NameValueCollection();
					foreach (var add in element.Elements())
						collection.Add(Attr(add, "key"), Attr(add, "value"));
					return collection;
				case "list":
					var elementType = targetType.IsGenericType ? targetType.GetGenericArguments()[0] : typeof(object);
					var list = (IList) Activator.CreateInstance(typeof(List<>).MakeGenericType(elementType));
					foreach (var item in element.Elements())
						list.Add(Resolve(new XElement("item", item), elementType));
					return list;
				default:
					throw new ObjectCreationException(Attr(holder, "name"), $"unsupported element <{element.Name.LocalName}>");
			}
		}

		private object Convert(string text, Type targetType)
		{
			foreach (var configurer in placeholderConfigurers)
				text = configurer.ResolvePlaceholders(text);
			targetType = Nullable.GetUnderlyingType(targetType) ?? targetType;
			if (targetType == typeof(string) || targetType == typeof(object))
				return text;
			return targetType.IsEnum ? Enum.Parse(targetType, text) : TypeDescriptor.GetConverter(targetType).ConvertFromInvariantString(text);
		}

		private static Type ResolveType(string typeName)
		{
			return Type.GetType(typeName, false)
				?? AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(typeName.Split(',')[0].Trim())).FirstOrDefault(t => t != null)
				?? throw new ObjectCreationException(null, $"type '{typeName}' not found");
		}

		private static string Attr(XElement element, string name)
		{
			return element.Attribute(name)?.Value;
		}

		public void Dispose()
		{
			ContextRegistry.Unregister(this);
			lock (singletons)
			{
				for (var i = created.Count - 1; i >= 0; i--)
				{
					try
					{
						(created[i] as IDisposable)?.Dispose();
					}
					catch (Exception e)
					{
						Console.Error.WriteLine($"Destroying {created[i].GetType()} failed: {e.Message}");
					}
				}
				created.Clear();
				singletons.Clear();
			}
		}
	}
}
