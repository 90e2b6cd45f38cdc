// Stands in for StrangeIoC's strange.extensions.reflector.impl: reads (and caches) what the injector needs to know of a type.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace strange.extensions.reflector.impl
{
	/// <summary>One [Inject] member: its type, its binding name and how to set it.</summary>
	public class InjectionPoint
	{
		public Type type;
		public object name;
		public Action<object, object> setter;
	}

	/// <summary>What the injector needs of a class: the constructor to call, the members to fill and the methods to run after.</summary>
	public class ReflectedClass
	{
		public ConstructorInfo constructor;
		public Type[] constructorParameters;
		public InjectionPoint[] injectionPoints;
		public MethodInfo[] postConstructors;
	}

	public class ReflectionBinder
	{
		private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		private readonly Dictionary<Type, ReflectedClass> cache = new Dictionary<Type, ReflectedClass>();

		public ReflectedClass Get(Type type)
		{
			ReflectedClass reflected;
			lock (cache)
			{
				if (!cache.TryGetValue(type, out reflected))
				{
					reflected = Reflect(type);
					cache[type] = reflected;
				}
			}
			return reflected;
		}

		private static ReflectedClass Reflect(Type type)
		{
			var reflected = new ReflectedClass();
			// The [Construct] constructor, else the one with the fewest parameters.
			ConstructorInfo[] constructors = type.GetConstructors(BindingFlags.Instance | BindingFlags.Public);
			reflected.constructor = constructors.FirstOrDefault(c => c.IsDefined(typeof(Construct), true))
				?? constructors.OrderBy(c => c.GetParameters().Length).FirstOrDefault();
			reflected.constructorParameters = reflected.constructor == null
				? new Type[0]
				: reflected.constructor.GetParameters().Select(p => p.ParameterType).ToArray();

			// Base classes first, so a class's own members and methods follow those it inherits.
			var chain = new List<Type>();
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
			{
				chain.Insert(0, t);
			}
			var points = new List<InjectionPoint>();
			var posts = new List<MethodInfo>();
			var seenProperties = new Dictionary<string, int>();
			var seenMethods = new HashSet<MethodInfo>();
			foreach (Type t in chain)
			{
				foreach (PropertyInfo property in t.GetProperties(Members).OrderBy(p => p.MetadataToken))
				{
					var attribute = (Inject)property.GetCustomAttribute(typeof(Inject), true);
					MethodInfo set = property.GetSetMethod(true);
					if (attribute == null || set == null)
					{
						continue;
					}
					var point = new InjectionPoint
					{
						type = property.PropertyType,
						name = attribute.name,
						setter = (target, value) => property.SetValue(target, value)
					};
					int index;
					if (seenProperties.TryGetValue(property.Name, out index) && set.IsVirtual)
					{
						points[index] = point; // an override replaces the inherited declaration
					}
					else
					{
						seenProperties[property.Name] = points.Count;
						points.Add(point);
					}
				}
				foreach (FieldInfo field in t.GetFields(Members).OrderBy(f => f.MetadataToken))
				{
					var attribute = (Inject)field.GetCustomAttribute(typeof(Inject), true);
					if (attribute != null)
					{
						points.Add(new InjectionPoint { type = field.FieldType, name = attribute.name, setter = field.SetValue });
					}
				}
				foreach (MethodInfo method in t.GetMethods(Members).OrderBy(m => m.MetadataToken))
				{
					if (method.IsDefined(typeof(PostConstruct), true) && seenMethods.Add(method.GetBaseDefinition()))
					{
						posts.Add(method);
					}
				}
			}
			reflected.injectionPoints = points.ToArray();
			reflected.postConstructors = posts.ToArray();
			return reflected;
		}
	}
}
